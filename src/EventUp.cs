/*
 * Forwards an integer event code to upObject's EventAction handlers, doing nothing when upObject
 * is unset.
 */
using UnityEngine;

public class EventUp : MonoBehaviour
{

    public GameObject upObject;
    public void GetEvent(int type)
    {
        if (upObject != null)
        {
            upObject.SendMessage("EventAction", type, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/*
 * After delayTime seconds, deactivates the object for reuse or destroys it, depending on isEnable;
 * particle children first get sorting order 25.
 */
using UnityEngine;

public class DelayDestory : MonoBehaviour 
{
	public bool isEnable = false;
    public bool isParticle = true;
    public float delayTime = 1.0f;

	void Start ()
    {
        if (isParticle)
        {

            ParticleSystem[] particles = this.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].GetComponent<Renderer>().sortingOrder = 25;
            }

        }

        Invoke("Destroy", delayTime);
	}

	void OnEnable()
	{
		// Reused objects reschedule their timer each time they are enabled again.
		if (isEnable)
			Invoke("Destroy", delayTime);
	}

    void Destroy()
    {
		if(isEnable){
			gameObject.SetActive(false);
		}
        else if(!isEnable){
			Object.Destroy(gameObject);
		}
    }
}

/*
 * Holds a slot image, price pairs, and a selection line that Reset hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftBox : MonoBehaviour {
	public Image myImage;
    public GameObject selectLine;
    public Vector2[] objectPrices;
	public void Reset () {
        selectLine.SetActive(false);
	}
	
	
}

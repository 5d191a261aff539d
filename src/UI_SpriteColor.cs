/*
 * Fades the sprite from its starting color to TargetColor over ColorTime seconds, after waiting
 * DelayTime.
 */
using UnityEngine;

public class UI_SpriteColor : MonoBehaviour
{
	#region Public Value
	public SpriteRenderer sprite;
	
	public Color TargetColor;
	public float	ColorTime;
	public float	DelayTime;
	#endregion
	
	#region Private Value
	private Color	StartColor;
	private float	playTime;
	#endregion

	void Start ()
	{
		StartColor = sprite.color;
	}

	void Update ()
	{
		playTime += Time.deltaTime;
		
		if (playTime >= DelayTime)
		{
			// Lerp clamps its factor at 1, so the color then stays at TargetColor.
			Color color = Color.Lerp(StartColor, TargetColor, (playTime - DelayTime) / ColorTime);
			sprite.color = color;
		}
	}
}

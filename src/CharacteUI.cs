/*
 * Every frame, copies the head, body and weapon sprites picked by the shared character and weapon
 * indices from a sprite set onto three renderers.
 */
using UnityEngine;

public class CharacteUI : MonoBehaviour {
    
    public SpriteRenderer weaponRenderer;
	public SpriteRenderer headRenderer;
	public SpriteRenderer bodyRenderer;
	public CharacterSprites chSprites;

	private void Update()
	{
		headRenderer.sprite = chSprites.characterHeads[SharData.instance.characterNum];
		bodyRenderer.sprite = chSprites.characterBodys[SharData.instance.characterNum];
		weaponRenderer.sprite = chSprites.WeaponStats[SharData.instance.weaponNum].weapon;
	}
}

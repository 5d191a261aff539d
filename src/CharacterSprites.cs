/*
 * Holds Inspector-set lookup tables: character head and body sprites, per-character stats, and
 * weapon data with prices and skill values.
 */
using UnityEngine;

public class CharacterSprites : MonoBehaviour {

  	public Sprite[] characterHeads;
  	public Sprite[] characterBodys;
	public CharacterStat[] characterStats;
	public weaponOptions[] WeaponStats;
  
  	//武器のオブジェクト用
  	[System.Serializable]
  	public class weaponOptions{
	  	//ファイル名
	  	public Sprite weapon;
	  
	  	//武器の種類
	  	public int weaponType;

	  	//ステータス
	  	public int atk;
	  	public int ats;
	  	public int def;
	  	public int hp;
	  	
	  	//値段
	  	public int gold;
	  	public int gem;
	 
		//スキル
		public int specialtype;
		public int specailNum;
  	}
  
	/// <summary>
	/// Serializable so Unity can show and save these entries inside the arrays above.
	/// </summary>
	[System.Serializable]
	public class CharacterStat
	{
		public int gemPrice;
		public float movespeed;
		public float atk;
		public float def;
		public float hp;
		public float pickAxe;
		public float Axe; 
	}
}

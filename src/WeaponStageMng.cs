/*
 * On start, copies the selected weapon's stats into SharData and loads the intro or battle scene;
 * Escape closes the buy panel or leaves.
 */
using UnityEngine;

/// <summary> 무기 선택 페이지 관리자 </summary>
public class WeaponStageMng : MonoBehaviour
{
    public CharacterSprites	chSprites;

    public AudioClip	clickSound;	// 마우스 클릭시 나는 소리.

	public SelectWeponBuyMng swbMng;

    public void GameStart()
    {
		SharData.instance.PlayEffect(this.clickSound, 1.0f);

        // weaponNum must be a valid index into WeaponStats.
        SharData.instance.atk = chSprites.WeaponStats[SharData.instance.weaponNum].atk;
        SharData.instance.ats = chSprites.WeaponStats[SharData.instance.weaponNum].ats;
		SharData.instance.def = chSprites.WeaponStats[SharData.instance.weaponNum].def;
		SharData.instance.hpv = chSprites.WeaponStats[SharData.instance.weaponNum].hp;

		// When introMovie is 0, scene 4 loads without the InitGameData call that precedes scene 3.
		if(SharData.instance.introMovie == 0)
		{
			Application.LoadLevel(4);	// 처음 플레이 하면 인트로 영상 보여줌...
		}
		else
		{
			SharData.instance.InitGameData();
			SharData.instance.isgameLoad = 0;
			Application.LoadLevel(3);	// 배틀 스테이지로 보낸다.
		}
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			if(swbMng.isBuy)	swbMng.SetOffBuy();
			else 				Application.LoadLevel(1);
        }
    }
}

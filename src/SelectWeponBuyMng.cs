using UnityEngine;

/// <summary> 무기 구매 창 관리자
public class SelectWeponBuyMng : MonoBehaviour
{
	public GameObject buyPanel;

	// True while the buy panel is open.
	public bool isBuy = false;

	public void SetOffBuy()
	{
		buyPanel.SetActive(false);
		isBuy = false;
	}
}

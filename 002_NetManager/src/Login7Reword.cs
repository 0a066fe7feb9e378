/*
 * Fills the seven-day login reward slots from PlayerDataManager, marks each day up to the current
 * one as received, animates the current day's slot, and then clears the reward flag that the lobby
 * checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class Login7Reword : MonoBehaviour {

	public List<GameObject> mRewordList = new List<GameObject>();
	// Use this for initialization
	void Start () {
		List<RewardInfo> info = PlayerDataManager.GetInstance().GetLoginRewardList();
		PlayerReword reward = PlayerDataManager.GetInstance ().GetPlayerReward ();
		for (int i = 0; i < info.Count; i++) {
			var sc = mRewordList[i].GetComponent<Reword>();
			if (sc != null) {
					// With reward.day 2, slots 0 to 2 are marked as received and slot 2 plays the
					// animation. mRewordList needs at least as many entries as info.
					sc.Init(i <= reward.day, info[i].ItemType, info[i].ItemId,info[i].ItemNum);
				if(i == reward.day){
					sc.ReciviedAnimation(DisplayMsg);
				}
			}
		}
		// Clearing getR stops LobbyController.OnEnableReward from opening this panel again.
		PlayerDataManager.GetInstance ().GetPlayerReward ().getR = 0;
	}

	public void DisplayMsg()
	{
		DataChangeSystem.RegisterDay("RegisterDay");
		ManagerHelper.GetControlManager().CreateCtrl("Shared","MessageBox","@tips_mail1");
	}
}

/*
 * Runs a timed login story sequence: each AniPlayN call stores a step index and schedules
 * AnimPlay, which hides the earlier node at certain steps and fades in that step's tween. The last
 * step schedules a single end call to the Lua StoryAnimationCtrl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using LuaFramework;

public class LoginAniPlay : MonoBehaviour {

	public static LoginAniPlay instince = null;
	
	public GameObject animaPlayNodeOne;
	public GameObject animaPlayNodeTwo;
	public GameObject animaPlayNodeThr;
	public GameObject animaPlayNodeFour;
	public GameObject animaPlayNodeFiv;
	public GameObject animaPlayNode;

	public GameObject backGround;

	public List<TweenAlpha> tweenAni;

	private bool m_isNotOnce;

	/// <summary>
	/// Shared by every step, so if a second AniPlay call arrives before the delayed AnimPlay runs,
	/// the later index is the one used.
	/// </summary>
	private int index = -1;

	void Awake () {
		m_isNotOnce = true;
		transform.FindChild ("AniNode").gameObject.SetActive (true);
	}

	public void AniPlay0(){
		index = 0;
		Invoke ("AnimPlay",0);
	}
	public void AniPlay1(){
		index = 1;
		// Step 0 runs at once; steps 1 to 8 wait one second before AnimPlay runs.
		Invoke ("AnimPlay",1);
	}
	public void AniPlay2(){
		index = 2;
		Invoke ("AnimPlay",1);
	}
	public void AniPlay3(){
		index = 3;
		Invoke ("AnimPlay",1);
	}
	public void AniPlay4(){
		index = 4;
		Invoke ("AnimPlay",1);
	}
	public void AniPlay5(){
		index = 5;
		Invoke ("AnimPlay",1);
	}
	public void AniPlay6(){
		index = 6;
		Invoke ("AnimPlay",1);
	}
	public void AniPlay7(){
		index = 7;
		Invoke ("AnimPlay",1);
	}
	public void AniPlay8(){
		index = 8;
		Invoke ("AnimPlay",1);
	}
	public void backGroundPlay(){
		backGround.SetActive(true);
	}
	void AnimPlay()
	{
		if (index == 1) {
			animaPlayNodeOne.SetActive (false);
		}else if (index == 3) {
			animaPlayNodeTwo.SetActive (false);
		} else if (index == 6) {
			animaPlayNodeThr.SetActive (false);
		} else{
			// Step 8 also schedules the close four seconds later. tweenAni needs at least nine
			// entries, because the index goes up to 8.
			if (index == 8) {
				animaPlayNodeFour.SetActive (false);
				Invoke("OnCloseAniPlay",4f);
			}
		}
		tweenAni [index].transform.gameObject.SetActive (true);
		tweenAni [index].duration = 1;
		tweenAni [index].Play ();
	}

	public void OnCloseAniPlay()
	{
		// m_isNotOnce makes the Lua end call happen at most once, even if OnCloseAniPlay is
		// invoked again.
		if (m_isNotOnce) {
			m_isNotOnce = false;
			StartCoroutine(ConnectionStart());
		}
	}
	
	IEnumerator ConnectionStart() { 
		
		// The wait defers the Lua call to the end of the current frame.
		yield return new WaitForEndOfFrame();
		
		Util.CallMethod("StoryAnimationCtrl", "End");
	}
}

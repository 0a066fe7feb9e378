/*
 * Plays the login "stand" animation on start. When it completes, or when JumpAnima is called, it
 * tells the Lua StoryAnimationCtrl to end the story animation.
 */
using UnityEngine;

public class LoginAniStart : MonoBehaviour
{

		public GameObject OneFootObj;
		public static LoginAniStart instince = null;

		public SkeletonAnimation starPlay;
		// Use this for initialization
		void Start ()
		{
				StartAni();
				starPlay.AddCompleteListener (OnStartAnimComplete);
		}

		public void StartAni() {
				starPlay.SetAnim ("stand",false);
		}

		public void JumpAnima() {
				//动画终止
				LuaFramework.Util.CallMethod ("StoryAnimationCtrl", "End");
		}

		void OnStartAnimComplete (Spine.AnimationState state, int trackIndex, int loopCount)
		{
				
				//动画终止
				LuaFramework.Util.CallMethod ("StoryAnimationCtrl", "End");
		}
}

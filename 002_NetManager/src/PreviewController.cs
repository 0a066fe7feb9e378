/*
 * Toggles a preview between the normal image and the evolved image, driven by a Spine button
 * animation. Each click flips IsOpen and plays "start" or "end". After a delay of 0.8 s or 0.4 s,
 * the child sprites are swapped and SoldierEvolveController's instance is asked to show the next
 * star or the current star. The swap happens only if IsOpen still matches, so a second click
 * inside the delay cancels the pending swap. When "start" finishes, the completion listener
 * switches to the looping "nunning" animation.
 */
using UnityEngine;
using Spine;

public class PreviewController : MonoBehaviour
{
	public Transform m_image;
	private TweenRotation m_tween1;
	private TweenRotation m_tween2;
	public SkeletonAnimation m_SkeAnimation;
	bool m_isPlayOver;
	bool m_canClickOnce;

	bool IsOpen = false;
	
	string Play = "start";
	string Run = "nunning";
	string End = "end";

	void Start ()
	{
		m_SkeAnimation.AddCompleteListener(OnFightButtonAnimComplete);
		IsOpen = false;
		init ();
	}
	
	private void init ()
	{
	}
	
	public void OnPreviewButtonClick ()
	{        
		// 播放动画
		IsOpen = !IsOpen ? true : false; 

		if(IsOpen)
		{
			//播放开始
			m_SkeAnimation.SetAnim(Play, false);
			
			// Invoke finds the method by its name string, so a rename of PlayStartAnima or
			// PlayEndAnima must also change these strings.
			Invoke("PlayStartAnima",0.8f);

		}
		else
		{
			m_SkeAnimation.SetAnim(End, false);
			
			Invoke("PlayEndAnima",0.4f);
		}
		
		
		// m_canClickOnce is only set by OnTween2RotationFinish, the second time it runs after
		// m_isPlayOver has become true. Only then does a click reset m_isPlayOver through
		// SoldierPreview.
		if(m_canClickOnce)
		{	
			SoldierPreview ();
			m_canClickOnce = false;
		}

		
	}

	private void OnFightButtonAnimComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		// Only the end of "start" leads on to the loop; the end of "end" leaves the last frame
		// showing.
		if(m_SkeAnimation.AnimationName.Equals(Play))
		{
			m_SkeAnimation.SetAnim(Run, true);
		}
	}
	
	void PlayStartAnima()
	{
		//开始
		if(IsOpen)
		{
			ToogleImage(true);
		}
	}
	
	void PlayEndAnima()
	{
		//结束
		if(!IsOpen)
		{	
			ToogleImage(false);
		}
		
	}
	
	//预览按钮
	private void SoldierPreview ()
	{
		m_isPlayOver = false;
	}

	//预览角色的界面播放
	public void OnTween1RotationFinish ()
	{
		// m_isPlayOver chooses the image: false shows the evolved sprite, true shows the normal
		// one.
		if (!m_isPlayOver)
		{
			ToogleImage(true);
		}
		else
		{
			ToogleImage(false);
		}
	}
	
	public void OnTween2RotationFinish ()
	{
		if (!m_isPlayOver)
		{
			// The first finish after a reset only marks the play as over; the next finish allows
			// one more reset click.
			m_isPlayOver = true;
		}
		else
		{
			m_canClickOnce = true;
		}
	}
	
	private void EnableTween1 ()
	{
	}

	private void EnableTween2 ()
	{
	}

	private void SetLightOn ()
	{
	}

	private void SetLightOff ()
	{
	}

	/// <summary>
	/// m_image must have children named "Sprite" and "EvolveSprite". Exactly one of them is active,
	/// and the controller's star display is kept in step with that choice.
	/// </summary>
	private void ToogleImage(bool activeEvolveSprite)
	{
 		Debug.Log("ToogleImage: " + activeEvolveSprite);
		if (activeEvolveSprite)
		{
			m_image.FindChild("Sprite").gameObject.SetActive(false);
       		m_image.FindChild("EvolveSprite").gameObject.SetActive(true); 

			SoldierEvolveController.m_instance.ChangeNextStar();
		}
		else
		{
			m_image.FindChild("Sprite").gameObject.SetActive(true);
			m_image.FindChild("EvolveSprite").gameObject.SetActive(false);
			
			SoldierEvolveController.m_instance.ChangeStar();
		}
	}
}

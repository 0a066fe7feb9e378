/*
 * Shows a head image from the model looked up by roleId, then turns on a sprite animation after
 * 1.1 s. Update hides the animation once it is active and no longer playing.
 */
using UnityEngine;

public class SourceSoldierEffect : MonoBehaviour
{
	public UISprite image;
	public UISpriteAnimation effect;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The check runs every frame, so a finished animation is hidden in the first frame after
		// it stops.
		if (effect.gameObject.activeInHierarchy && !effect.isPlaying)
		{
			HideEffect ();
		}
	}

	public void ShowEffect (int roleId)
	{
        SoldierModel sModel = SQLiteDataManager.GetInstance().GetSoldierModelData(roleId);

        image.spriteName = PublicTools.GetSoldierHeadAllName(sModel.Skl, sModel.Grade); 
		image.MakePixelPerfect ();

		Invoke ("PlayerEffect", 1.1f);
	}

	void PlayerEffect ()
	{
		effect.gameObject.SetActive (true);
	}

	void HideEffect ()
	{
		effect.gameObject.SetActive (false);
	}
}

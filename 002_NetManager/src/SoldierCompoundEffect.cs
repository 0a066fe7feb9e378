/*
 * Plays the compound animation. The two factories create one of two prefabs fetched through
 * GetLuaBehaviour under a parent, then start the same timeline. From 0.6 s the image cycles
 * through the resource heads every 0.08 s and the star effect turns on. At 2 s the image hides and
 * cycling stops, at 2.1 s completeCallback runs, and at 2.12 s the object destroys itself, so the
 * callback always comes before destruction.
 */
using UnityEngine;
using Spine;
using System.Collections.Generic;

public class SoldierCompoundEffect : MonoBehaviour
{
	public UISprite image;
	public GameObject starEffect;
	public SkeletonAnimation maskAnim;

	private int imageIndex = 0;
	/// <summary>
	/// One model per resource, in the list's order; it is cleared on each show.
	/// </summary>
	private List<SoldierModel> soldierModels = new List<SoldierModel> ();

	public delegate void EffectCompleteDelegate ();

	/// <summary>
	/// This is assigned just after the factory returns. The first call to it is scheduled 2.1 s
	/// later, so a later assignment still takes effect.
	/// </summary>
	public EffectCompleteDelegate completeCallback;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public static SoldierCompoundEffect ShowSoldierCompoundEffect (GameObject parent, PlayerSoldier sourceSoldier, List<PlayerSoldier> resSoldiers)
	{
		GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject ("CompoundEffect");
		GameObject goEffect = PublicTools.NewGameObject (prefab, Vector3.zero, parent);
		SoldierCompoundEffect effect = goEffect.GetComponent<SoldierCompoundEffect> ();
		effect.ShowCompoundEffect (sourceSoldier, resSoldiers);

		return effect;
	}
	//升阶用
	public static SoldierCompoundEffect ShowSoldierEvolveCompoundEffect (GameObject parent, PlayerSoldier sourceSoldier, List<PlayerSoldier> resSoldiers)
	{
		GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject ("CompoundEvolveEffect");
		GameObject goEffect = PublicTools.NewGameObject (prefab, Vector3.zero, parent);
		SoldierCompoundEffect effect = goEffect.GetComponent<SoldierCompoundEffect> ();
		effect.ShowCompoundEffect (sourceSoldier, resSoldiers);
		
		return effect;
	}

	/// <summary>
	/// One frame is added per resource, showing that resource's model.
	/// </summary>
	public void ShowCompoundEffect (PlayerSoldier sourceSoldier, List<PlayerSoldier> resSoldiers)
	{
		soldierModels.Clear ();
		for (int i = 0; i < resSoldiers.Count; i++)
		{
			soldierModels.Add (resSoldiers[i].GetModelData ());
		}

		// InvokeRepeating and Invoke resolve methods by name, so these strings must match the
		// method names.
		InvokeRepeating ("SwitchImageTexture", 0.6f, 0.08f);
		Invoke ("ShowStarEffect", 0.6f);
		Invoke ("HideImage", 2f);
		Invoke ("Destroy", 2.12f);
		Invoke ("Complete", 2.1f);
	}

	void SwitchImageTexture ()
	{
		image.gameObject.SetActive (true);
		image.spriteName = PublicTools.GetSoldierHeadAllName (soldierModels [imageIndex].Skl, soldierModels [imageIndex].Grade);
		image.MakePixelPerfect ();

		// The index wraps to the start, so 3 models show 0, 1, 2, 0, and so on.
		if (imageIndex < soldierModels.Count - 1)
		{
			imageIndex++;
		}
		else
		{
			imageIndex = 0;
		}
	}

	void Complete ()
	{
		if (completeCallback != null)
		{
			completeCallback ();
		}
	}

	void HideImage ()
	{
		image.gameObject.SetActive (false);
		if (IsInvoking ("SwitchImageTexture"))
		{
			CancelInvoke ("SwitchImageTexture");
		}
	}

	void ShowStarEffect ()
	{
    	starEffect.SetActive (true); 
	}

	public void HideStarEffect ()
	{
    	starEffect.SetActive (false); 
	}

	void Destroy ()
	{
		// The call is qualified with GameObject so it reaches the engine's Destroy and not this
		// method of the same name.
		GameObject.Destroy (gameObject);
	}
}

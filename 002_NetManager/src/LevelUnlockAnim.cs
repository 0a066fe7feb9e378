/*
 * Plays the unlock effect on a stage node. A Spine crack animation starts at once, and 0.8 s later
 * a sprite light animation begins; both use boss variants when bossLevel is true. Update destroys
 * the object once the light animation is active and has stopped playing. Create loads the prefab
 * and parents it to the given node.
 */
using UnityEngine;

public class LevelUnlockAnim : MonoBehaviour {

	public UISpriteAnimation lightAnim;
	public SkeletonAnimation breakAnim;
	
	bool bossLevel = false;
	
	// Use this for initialization
	void Start () {
	
	}

	public static GameObject Create(GameObject parent)
	{
		GameObject obj = ManagerHelper.GetResManager().LoadBatchGameObject("LevelUnlockAnim", "LevelUnlockAnim");
		return PublicTools.NewGameObject(obj, Vector3.zero, parent);
	}

	// Update is called once per frame
	void Update () {
		if(lightAnim.gameObject.activeInHierarchy && !lightAnim.isPlaying)
		{
			DestroySelf();
		}
	}
	
	public void Play(bool bossLevel)
	{
		this.bossLevel = bossLevel;
		PlayBreakAnim();
		Invoke("PlayLightAnim", 0.8f);
	}
	
	void PlayBreakAnim()
	{
		string animName = "Crack1";
		if (bossLevel)
		{
			animName = "Crack2";
		}
		breakAnim.SetAnim(animName, false);
	}
	
	void PlayLightAnim()
	{
        lightAnim.namePrefix = "biaozhi_";
		if (bossLevel)
		{
            lightAnim.namePrefix = "boss_biaozhi_";
		}
        lightAnim.ResetToBeginning();
        lightAnim.gameObject.SetActive(true);
	}
	
	void DestroySelf()
	{
        Destroy(gameObject);
	}
}

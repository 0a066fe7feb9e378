/*
 * Plays the battle start animation as a child of a given object and calls back when it is over.
 * Show instantiates the prefab and stores the callback. Start schedules EffectEnd by name after
 * 1.55 seconds, so renaming that method stops the callback.
 */
using UnityEngine;

public class StartBattleEffect : MonoBehaviour {

    public delegate void EndDelegate();

    public SkeletonAnimation anim;
    public GameObject particle;

    public EndDelegate endCallback;


	// Use this for initialization
	void Start () 
	{
        Invoke("EffectEnd", 1.55f);
    }

    public static StartBattleEffect Show(GameObject parent, EndDelegate endCallback)
    {
        GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject("StartBattleEffect");
        GameObject go = PublicTools.NewGameObject(prefab, UnityEngine.Vector3.zero, parent);
        StartBattleEffect nScript = go.GetComponent<StartBattleEffect>();
        nScript.endCallback = endCallback;
        return nScript;
    }

    // Update is called once per frame
    void Update () 
	{
	
	}

    public void OnParticleMoveEnd()
    {
        particle.SetActive(false);
    }

    void EffectEnd()
    {
        if (endCallback != null){
            endCallback();
        }
    }
}

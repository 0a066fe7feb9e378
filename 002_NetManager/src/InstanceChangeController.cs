/*
 * Plays a looping skeleton animation as a transition. After m_delay seconds it opens SpecialLevel
 * when the previous scene was Instance, and Instance otherwise.
 */
using UnityEngine;

public class InstanceChangeController : MonoBehaviour 
{
    public GameObject m_AnimateObj;
    public float m_delay = 1;

    const string Anim_Running = "animation";

	// Use this for initialization
	void Start () 
    {
        m_AnimateObj.GetComponent<SkeletonAnimation>().SetAnim(Anim_Running, true);


        // Invoke finds the method by name, so renaming ChangeScene breaks this call.
        Invoke("ChangeScene", m_delay);
	}

    void ChangeScene()
    {
        if (ManagerHelper.GetSceneManager().LastScene == GameScene.Instance)
        {
            ManagerHelper.GetSceneManager().ChangeScene(new object[] { GameScene.SpecialLevel });
        }
        else
        {
            ManagerHelper.GetSceneManager().ChangeScene(new object[] { GameScene.Instance });
        }
    }

	// Update is called once per frame
	void Update () 
    {
	}
}

using UnityEngine;
using System;

/// <summary>
/// The egg-breaking animation before a draw result. The callback runs once, when the animation
/// completes or when the player skips it.
/// </summary>
public class OpenEggEffect : MonoBehaviour
{
    public SkeletonAnimation m_EggAnim;
    private Action m_Callback;

    void Awake()
    {
        m_EggAnim.AddCompleteListener((state, trackIndex, loopCount) =>
        {
            JumpOverAnim();
        });
    }

    public void Init(Action callback)
    {
        m_Callback = callback;
        gameObject.SetActive(true);
        m_EggAnim.SetAnim("stand", false);
    }

    public void JumpOverAnim()
    {
        if (m_Callback == null)
        {
            return;
        }
        Action callback = m_Callback;
        m_Callback = null;
        gameObject.SetActive(false);
        callback();
    }
}

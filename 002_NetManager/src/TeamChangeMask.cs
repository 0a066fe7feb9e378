/*
 * Runs a ten-second cooldown started by Reset: it blocks team use, drains the progress bar from
 * full to empty, then allows team use again and hides its own object.
 */
using UnityEngine;

public class TeamChangeMask : MonoBehaviour
{
    private float m_LifeTime = 0.0f;
    public bool CanUseTeam
    {
        get { return m_CanUseTeam; }
    }
    public UIProgressBar m_Progress;
    private float m_SkillTime = 10.0f;
    private bool m_CanUseTeam = true;
    public void Reset()
    {
        m_LifeTime = 0.0f;
        m_CanUseTeam = false;
    }
    void Start()
    {
        m_Progress = GetComponent<UIProgressBar>();
    }

    void Update()
    {
        if (m_CanUseTeam) return;
        m_LifeTime += Time.deltaTime;
        if (m_LifeTime > m_SkillTime)
        {
            m_LifeTime = 0.0f;
            m_CanUseTeam = true;
            gameObject.SetActive(false);
        }
        // Example: 4 seconds in, the bar shows 1 - 4/10 = 0.6.
        m_Progress.value = 1 - m_LifeTime / m_SkillTime;
    }
}

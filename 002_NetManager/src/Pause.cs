using UnityEngine;

/// <summary>
/// The fight's pause button: the first click stops time and shows the pause panel, the next one
/// hides it and restores the speed the fight had.
/// </summary>
public class Pause : MonoBehaviour
{
    public GameObject m_PausePanel;
    private float m_TimeScale = 1.0f;

    public void ClickSelf()
    {
        if (m_PausePanel.activeSelf)
        {
            m_PausePanel.SetActive(false);
            Time.timeScale = m_TimeScale;
        }
        else
        {
            m_TimeScale = Time.timeScale;
            Time.timeScale = 0.0f;
            m_PausePanel.SetActive(true);
        }
    }
}

/*
 * Fades a team-change banner in and then out. Each frame the alpha rises by the frame time until
 * it reaches 1, then falls until it drops below 0, and the object then deactivates itself. SetTeam
 * picks the A or B background, and the border and label fade along with it. Start runs only once
 * per component, so reusing the banner needs a call to Reset to restart the fade.
 */
using UnityEngine;

public class Change : MonoBehaviour {

    public GameObject AGB;
    public GameObject BGB;
    public GameObject Lable;
    public GameObject Border;

    private bool m_reverse = false;
    private float m_scale = 0.01f;
    private bool m_isATeam = true;

    void Start()
    {
        Reset();
    }

    public void Reset()
    {
        m_scale = 0.01f;
        m_reverse = false;
        AGB.SetActive(false);
        BGB.SetActive(false);
    }

    public void SetTeam(bool isATeam)
    {
        m_isATeam = isATeam;
    }

    void Update()
    {
        // Example: starting from 0.01, the alpha reaches 1 after about 0.99 seconds and takes
        // about another second to fall below 0, whatever the frame rate.
        if (m_scale >= 1)
        {
            m_reverse = true;
        }
        if (m_reverse)
        {
            m_scale -= Time.deltaTime;
            if (m_scale < 0)
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            m_scale += Time.deltaTime;
        }

        if (m_isATeam)
        {
            // Swapping only when the wanted background is inactive avoids calling SetActive every
            // frame, yet still catches a SetTeam change made mid-fade.
            if (!AGB.activeSelf)
            {
                AGB.SetActive(true);
                BGB.SetActive(false);
            }
            FallInOutSprite(AGB, m_scale);
        }
        else
        {
            if (!BGB.activeSelf)
            {
                AGB.SetActive(false);
                BGB.SetActive(true);
            }
            FallInOutSprite(BGB, m_scale);
        }

        FallInOutSprite(Border, m_scale);
        FallInOutText(Lable, m_scale);
    }

    /// <summary>
    /// Only the alpha channel is replaced; the sprite's RGB tint stays as set in the scene.
    /// </summary>
    void FallInOutSprite(GameObject go, float scale)
    {
        Color color = go.GetComponent<UISprite>().color;
        color.a = scale;
        go.GetComponent<UISprite>().color = color;
    }
    void FallInOutText(GameObject go, float scale)
    {
        Color color = go.GetComponent<UILabel>().color;
        color.a = scale;
        go.GetComponent<UILabel>().color = color;
    }
}

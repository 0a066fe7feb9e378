/*
 * Shows a star level in short form. Levels up to 5 appear as a number in the Count child label,
 * and levels 6, 7 and 8 each pick one sprite. m_star keeps the last level set and is -1 before any
 * call.
 */
using UnityEngine;

public class StarLevelShortController : MonoBehaviour 
{
    public Transform m_one2FiveStarObj;

    public UISprite m_six2EightStarObj;

    public int m_star = -1;

    /// <summary>
    /// 设置星级
    /// </summary>
    /// <param name="starLevel"></param>
    public void SetLevel(int starLevel)
    {
        m_star = starLevel;
        if (starLevel <= 5)
        {
            m_one2FiveStarObj.gameObject.SetActive(true);
            m_six2EightStarObj.gameObject.SetActive(false);
            m_one2FiveStarObj.FindChild("Count").GetComponent<UILabel>().text = starLevel.ToString();
        }
        else
        {
            m_one2FiveStarObj.gameObject.SetActive(false);
            m_six2EightStarObj.gameObject.SetActive(true);
            // Levels above 8 match no case, so the sprite keeps the name it last had.
            switch(starLevel)
            {
                case 6:
                    m_six2EightStarObj.spriteName = "Public_stars_02";
                    break;
                case 7:
                    m_six2EightStarObj.spriteName = "Public_stars_03";
                    break;
                case 8:
                    m_six2EightStarObj.spriteName = "Public_stars_04";
                    break;
            }
        }
    }
}

/*
 * Draws a star rating using a list of star sprites. Each public setter calls DealWithStar, which
 * first hides every sprite and then shows them in one of three styles. SetLevel also scales the
 * object to 0.7 and SetTeamLevel to 1, while the other two setters leave the scale alone.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 
/// 星级控制器 
/// </summary>
public class StarLevelController : MonoBehaviour 
{
    public List<UISprite> m_spriteList; //星级的精灵列表

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    /// <summary>
    /// 设置初始化状态
    /// </summary>
    private void InitState()
    {
        for (int i = 0; i < m_spriteList.Count; i++)
        {
            m_spriteList[i].gameObject.SetActive(false);    //设定
        }
    }

    /// <summary>
    /// 显示精灵
    /// </summary>
    /// <param name="isNotSoldier">true 不显示底图</param>
    public void SetLevel(int starLevel, bool isNotSoldier)
    {
        DealWithStar(starLevel, isNotSoldier);
        //表示在基地
        transform.localScale = new Vector3(0.7f, 0.7f, 1f);
    }

    public void SetTeamLevel(int starLevel, bool isNotSoldier)
    {
        DealWithStar(starLevel, isNotSoldier);
        //表示在士兵界面
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void SetNoScaleLevel(int starLevel, bool isNotSoldier)
    {
        DealWithStar(starLevel, isNotSoldier);
    }

    public void SetDisLevel(int starLevel, bool isNotSoldier)
    {
        DealWithStar(starLevel, isNotSoldier);
    }

    private void DealWithStar(int starLevel, bool isNotSoldier)
    {
        //根据显示出星星
        InitState();
        if (!isNotSoldier)
        {
            // Above 5, only the sprite at index starLevel - 1 is shown, moved to the local origin.
            // For this the list must hold at least starLevel sprites.
            if (starLevel > 5)
            {
                for (int i = 0; i < starLevel; i++)
                {
                    if (i <= starLevel)
                    {
                        m_spriteList[i].gameObject.SetActive(false);
                    }
                }
                m_spriteList[starLevel - 1].gameObject.SetActive(true);
                m_spriteList[starLevel - 1].transform.localPosition = Vector3.zero;
            }
            else
            {
                // Up to 5, the first starLevel sprites are shown with the filled star sprite and
                // the rest stay hidden. A level of 0 or less shows none.
                for(int i = 0;i < 5;i++ )
                {
                    if (i < starLevel)
                    {
                        m_spriteList[i].spriteName = "Public_stars_01";
                        m_spriteList[i].gameObject.SetActive(true);
                    }
                }
            }
        }
        else
        {
            // This style shows indices 1 to 4 and leaves index 0 hidden. Indices up to starLevel
            // get the filled sprite and the rest get the other one, so level 3 fills indices 1 to
            // 3 but not 4.
            for (int i = 1; i < 5; i++)
            {
                if (i <= starLevel)
                {
                    m_spriteList[i].spriteName = "Public_stars_01";
                }else{
                    m_spriteList[i].spriteName = "Public_stars_05";
                }
                m_spriteList[i].gameObject.SetActive(true);
            }
        }
    }
}

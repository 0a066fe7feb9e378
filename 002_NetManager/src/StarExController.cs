/*
 * Shows a character's star level with one of four layouts. Up to five stars toggles individual
 * children of the five-star grid, while six, seven and eight each switch on their own layout
 * object. SetStarLvlEx also takes a second count that chooses between two star sprites for each
 * child.
 */
using UnityEngine;

/// <summary>
/// 角色星级特殊技能显示控制
/// </summary>
public class StarExController : MonoBehaviour {

    //五星布局
    public GameObject mFiveObj;

    //六星布局
    public GameObject mSixObj;

    //七星布局
    public GameObject mSevenObj;

    //八星布局
    public GameObject mEightObj;

    //设置隐藏/显示
    public void SetStarLvl(int star)
    {
        // All four layouts are hidden first, so at most one is visible afterwards. A star above 8
        // leaves none visible.
        mFiveObj.SetActive(false);
        mSixObj.SetActive(false);
        mSevenObj.SetActive(false);
        mEightObj.SetActive(false);

        if (star <= 5)
        {
            mFiveObj.SetActive(true);
            for (int i = 0; i < mFiveObj.transform.childCount; ++i)
            {
                // Child i shows only when i is below star. Star 3 shows children 0 to 2, and star
                // 0 or less shows none.
                mFiveObj.transform.GetChild(i).gameObject.SetActive(i < star);
                
            }
            
           
            

            // The grid is laid out again after its children change.
            mFiveObj.GetComponent<UIGrid>().Reposition();           
        }
        else if (star == 6)
        {
            mSixObj.SetActive(true);           
        }
        else if (star == 7)
        {
            mSevenObj.SetActive(true);
        }
        else if (star == 8)
        {
            mEightObj.SetActive(true);           
        }
    }

    //设置隐藏/显示
    public void SetStarLvlEx(int star, int evolve)
    {
        mFiveObj.SetActive(false);
        mSixObj.SetActive(false);
        mSevenObj.SetActive(false);
        mEightObj.SetActive(false);

        if (star <= 5)
        {            
            mFiveObj.SetActive(true);
            for (int i = 0; i < mFiveObj.transform.childCount; ++i)
            {
                mFiveObj.transform.GetChild(i).gameObject.SetActive(i < star);

                UISprite sprite = mFiveObj.transform.GetChild(i).GetComponent<UISprite>();
                // Children below evolve get Public_stars_01 and the rest get Public_stars_05,
                // hidden children included. Star 4 with evolve 2 shows two of each.
                if(sprite != null)
                    sprite.spriteName = i < evolve ? "Public_stars_01" : "Public_stars_05";


            }

            mFiveObj.GetComponent<UIGrid>().Reposition();
        }
        else if (star == 6)
        {
            mSixObj.SetActive(true);
        }
        else if (star == 7)
        {
            mSevenObj.SetActive(true);
        }
        else if (star == 8)
        {
            mEightObj.SetActive(true);
        }
    }
	
}

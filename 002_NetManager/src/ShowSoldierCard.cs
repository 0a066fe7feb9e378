using UnityEngine;

/// <summary>
/// 显示士兵卡片
/// </summary>
public class ShowSoldierCard : MonoBehaviour 
{
    public StarLevelController m_StarLevel;
    /// <summary>
    ///  士兵名称前缀
    /// </summary>
    public UILabel             m_soldierNamePrefix;
    /// <summary>
    /// 士兵名称 
    /// </summary>
    public UILabel             m_soldierName;
    /// <summary>
    /// 士兵图片信息
    /// </summary>
    public UISprite               m_soldierImage;
    /// <summary>
    /// 士兵描述
    /// </summary> 
    public UILabel             m_soldierDesc;
    
	// Use this for initialization
	void Awake () 
    {
        
	}

    void Start()
    {
    }
    // Update is called once per frame
    void Update () 
    {
	
	}

    /// <summary>
    /// 关闭界面按钮
    /// </summary>
    public void OnCloseButtonClick()
    {
        // Destroys the whole card object, so this card can't be reused after it is closed.
        Destroy(gameObject);
    }
    /// <summary>
    /// 设置士兵信息
    /// </summary>
    /// <param name="soldier"></param>
    public void SetSoldierInfo(SoldierBase soldier)
    {
        m_soldierNamePrefix.text = soldier.Prefix;
        m_soldierName.text = soldier.Name;
        // true selects the branch that shows stars 1 to 4 as lit or dim sprites, and SetLevel also
        // scales the stars to 0.7.
        m_StarLevel.SetLevel(soldier.Star, true);
        SoldierModel soldierModel = soldier.GetModelData();
        // The head sprite name is built from the model's Skl and Grade values.
        m_soldierImage.spriteName = PublicTools.GetSoldierHeadAllName(soldierModel.Skl, soldierModel.Grade);
        // Sizes the sprite to its native pixels before the description is set.
        m_soldierImage.MakePixelPerfect();
        m_soldierDesc.text = soldierModel.Desc;
    }

    /// <summary>
    /// 适配方法 
    /// 设置图片的大小
    /// </summary>
    /// <param name="soldierImage"></param>
    public void TextureAdapt(UITexture soldierImage)
    {
        //根据图片的大小来确认图片的最终大小
        m_soldierImage.MakePixelPerfect();
        // Only textures taller than 220 are resized. Smaller ones keep their pixel-perfect size.
        if (soldierImage != null && soldierImage.height > 220)
        {
            //宽度保持比例,来设定新的高度
            float height;
            // Scales to a height of 220 and keeps the aspect ratio: a 400x300 texture gives a
            // width of about 293.
            float width = 220.0f * soldierImage.width / soldierImage.height;
            if (width < 320)
            {
                m_soldierImage.SetDimensions((int)width, 220);
            }
            else
            {
                // 70400 = 320 * 220, so height = 220 * 320 / width. This fits the width to 320 and
                // keeps the ratio: a width of 440 gives a height of 160.
                height = 70400 / width;
                m_soldierImage.SetDimensions(320, (int)height);
            }
        }
    }
    
}

using UnityEngine;

/// <summary>Shows the fight's food as "food/max" and as a bar.</summary>
public class FoodDisplay : MonoBehaviour
{
    public UILabel m_FoodLabel;
    public UIProgressBar m_FoodBar;

    public void Refresh(int food, int maxFood)
    {
        m_FoodLabel.text = food + "/" + maxFood;
        m_FoodBar.value = maxFood > 0 ? (float)food / maxFood : 0.0f;
    }
}

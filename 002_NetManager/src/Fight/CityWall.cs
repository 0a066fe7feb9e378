using UnityEngine;

namespace Fight
{
    /// <summary>A side's city wall: its camp, its HP and its skin, drawn at the given render queue.</summary>
    public class CityWall : MonoBehaviour
    {
        public Camp m_Camp;
        public int HP;
        public int MaxHP;

        public void Init(Camp camp, int hp, string skin, int renderQueue)
        {
            m_Camp = camp;
            HP = hp;
            MaxHP = hp;
            Animate2DController.SetCityWall(gameObject, skin);
            GetComponent<Renderer>().material.renderQueue = renderQueue;
        }
    }
}

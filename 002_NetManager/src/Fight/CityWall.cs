using UnityEngine;

namespace Fight
{
    /// <summary>
    /// A side's city wall: a role of its camp that neither moves nor strikes, drawn in its skin at
    /// the given render queue. TowerHPDisplay shows what is left of it; at 0 HP the fight ends.
    /// </summary>
    public class CityWall : Role
    {
        private TowerHPDisplay m_Display;

        public void Init(Camp camp, int hp, string skin, int renderQueue)
        {
            Init(camp, RoleType.CityWall, hp, 0, 0, 0, 0);
            Animate2DController.SetCityWall(gameObject, skin);
            GetComponent<Renderer>().material.renderQueue = renderQueue;
        }

        protected override void Update()
        {
            if (MaxHP <= 0)
            {
                return;
            }
            if (m_Display == null)
            {
                m_Display = FindObjectOfType<TowerHPDisplay>();
            }
            if (m_Display != null && m_Camp == Camp.Friend)
            {
                m_Display.RefreshLeft(HP / MaxHP);
            }
            else if (m_Display != null)
            {
                m_Display.RefreshRight(HP / MaxHP);
            }
        }
    }
}

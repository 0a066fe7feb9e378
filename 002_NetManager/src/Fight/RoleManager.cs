using UnityEngine;

namespace Fight
{
    /// <summary>Keeps the fight's two city walls (set up by TowerManager).</summary>
    public class RoleManager
    {
        private static RoleManager m_Instance = null;

        public static RoleManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new RoleManager();
                }
                return m_Instance;
            }
        }

        public GameObject CityWallL;
        public GameObject CityWallR;
    }
}

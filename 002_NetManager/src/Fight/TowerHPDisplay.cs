/*
 * Shows tower health as lists of segment objects, one list per side, lit from the start of each
 * list. RefreshLeft and RefreshRight fill each side from its own percentage. Refresh instead
 * splits one clamped percentage: the right side shows that share and the left side shows the
 * remaining segments.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fight
{
    public class TowerHPDisplay : MonoBehaviour
    {
        public List<GameObject> m_LeftHPList = new List<GameObject>();
        public List<GameObject> m_RightHPList = new List<GameObject>();

        void Start()
        {
            Reset();
        }

        void Update()
        {

        }

        void Reset()
        {
            for (int i = 0; i < m_LeftHPList.Count; ++i)
            {
                m_LeftHPList[i].SetActive(false);
            }
            for (int i = 0; i < m_RightHPList.Count; ++i)
            {
                m_RightHPList[i].SetActive(false);
            }
        }

        public void RefreshLeft(float percent)
        {
            // The count truncates, so with 10 segments 0.55 lights 5; since percent is not clamped
            // here, any value of 1 or more lights all of them.
            int amount = (int)(percent * m_LeftHPList.Count);

            for (int i = 0; i < m_LeftHPList.Count; ++i)
            {
                m_LeftHPList[i].SetActive(i < amount);
            }
        }

        public void RefreshRight(float percent)
        {
            int amount = (int)(percent * m_RightHPList.Count);

            for (int i = 0; i < m_RightHPList.Count; ++i)
            {
                m_RightHPList[i].SetActive(i < amount);
            }
        }

        public void Refresh(float percent)
        {
            if (percent > 1) percent = 1;
            if (percent < 0) percent = 0;
            int amount = (int)(percent * m_RightHPList.Count);
            for (int i = 0; i < m_RightHPList.Count; ++i)
            {
                m_RightHPList[i].SetActive(i < amount);
            }
            // Example: with 10 segments per side and percent 0.3, the right lights 3 and the left
            // lights 10 - 3 = 7; if the lists differ in length, the left count is taken from its
            // own length.
            amount = m_LeftHPList.Count - amount;
            for (int i = 0; i < m_LeftHPList.Count; ++i)
            {
                m_LeftHPList[i].SetActive(i < amount);
            }
        }
    }
}

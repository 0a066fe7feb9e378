using UnityEngine;

namespace Fight
{
    /// <summary>
    /// One fighter of the lane between the two walls (a wall, a tower, a soldier or a monster), its
    /// place the x of its local position. While no enemy is in its range it moves toward the other
    /// side at MoveSpeed (walls and towers have none); the nearest enemy in range it strikes with
    /// its Atk, AtkSpeed times a second.
    /// </summary>
    public class Role : MonoBehaviour
    {
        public Camp m_Camp;
        public RoleType m_RoleType;
        public bool m_IsBoss;
        public float HP;
        public float MaxHP;
        public float Atk;
        public float MoveSpeed;
        public float AtkSpeed;
        public float AtkDistance;
        private float m_NextAttackTime;

        public void Init(Camp camp, RoleType roleType, float hp, float atk, double moveSpeed, double atkSpeed, int atkDistance)
        {
            m_Camp = camp;
            m_RoleType = roleType;
            HP = hp;
            MaxHP = hp;
            Atk = atk;
            MoveSpeed = (float)moveSpeed;
            AtkSpeed = (float)atkSpeed;
            AtkDistance = atkDistance;
            RoleManager.Instance.m_RoleList.Add(this);
        }

        public float X
        {
            get { return transform.localPosition.x; }
        }

        protected virtual void Update()
        {
            if (HP <= 0 || RoleManager.Instance.m_IsOver)
            {
                return;
            }
            Role target = RoleManager.Instance.GetNearestEnemy(this);
            if (target != null && Mathf.Abs(target.X - X) <= AtkDistance)
            {
                if (AtkSpeed > 0 && Time.time >= m_NextAttackTime)
                {
                    m_NextAttackTime = Time.time + 1.0f / AtkSpeed;
                    RoleManager.Instance.Hurt(target, Atk);
                }
            }
            else if (MoveSpeed > 0)
            {
                // Each side walks toward the other, no further than the other side's wall.
                FightInfo info = FightData.GetInstance().FightInfo;
                float x = m_Camp == Camp.Friend ? Mathf.Min(X + MoveSpeed * Time.deltaTime, info.RightPoint.x)
                    : Mathf.Max(X - MoveSpeed * Time.deltaTime, info.LeftPoint.x);
                transform.localPosition = new Vector3(x, 0.0f, 0.0f);
            }
        }
    }
}

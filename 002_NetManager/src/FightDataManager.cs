/// <summary>
/// Holds the battle mode the player is setting up or fighting. Screens pick the mode with
/// SetBattle(XxxFight.Name) and read it back as CurrentBattle.
/// </summary>
public class FightDataManager
{
    private static FightDataManager m_Instance = null;
    private Battle m_CurrentBattle = null;

    public static FightDataManager Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new FightDataManager();
        }
        return m_Instance;
    }

    /// <summary>Forgets the battle (relogin).</summary>
    public static void ResetInstance()
    {
        m_Instance = null;
    }

    public Battle CurrentBattle
    {
        get { return m_CurrentBattle; }
    }

    /// <summary>Starts with no battle mode (loading step "Init Fight").</summary>
    public void Init()
    {
        m_CurrentBattle = new NoneFight();
    }

    /// <summary>
    /// Choosing the mode that is already current keeps it, with what was set on it (LastScene,
    /// FriendId...); another mode starts fresh.
    /// </summary>
    public void SetBattle(string battleName)
    {
        if (m_CurrentBattle != null && m_CurrentBattle.InstanceName == battleName)
        {
            return;
        }
        switch (battleName)
        {
            case NormalFight.Name: m_CurrentBattle = new NormalFight(); break;
            case GoldFight.Name: m_CurrentBattle = new GoldFight(); break;
            case SpecialFight.Name: m_CurrentBattle = new SpecialFight(); break;
            case StageFight.Name: m_CurrentBattle = new StageFight(); break;
            case EndLessFight.Name: m_CurrentBattle = new EndLessFight(); break;
            case BossFight.Name: m_CurrentBattle = new BossFight(); break;
            case PVPFight.Name: m_CurrentBattle = new PVPFight(); break;
            case FriendFight.Name: m_CurrentBattle = new FriendFight(); break;
            case NoFriend.Name: m_CurrentBattle = new NoFriend(); break;
            default: m_CurrentBattle = new NoneFight(); break;
        }
    }
}

/*
 * Counts down a battle timer once a second and shows it as mm:ss. In NORMAL the count drops by one
 * each tick, and the label turns red and pulses under 10. At 0 it creates the RageBattle control
 * and moves to WAITRAGE. On the next tick the repeating call stops and a friendly skill is queued,
 * then the state becomes RAGE.
 */
using UnityEngine;

public class RageBattleState : MonoBehaviour
{
    public UILabel mTimeLabel;
    public ActionManager mTimeAnim;
    private RageBattleState.GameState mState;

    /// <summary>
    /// Seconds left on the timer. It is public, so a value set in the inspector replaces 180.
    /// </summary>
    public int mlifeTime = 180;

    public enum GameState
    {
        NORMAL = 0,
        WAITRAGE,
        RAGE
    }

    private void Start()
    {
        InvokeRepeating("UpdateState", 0.0f, 1.0f);
    }

    private string difftimeToString(float second)
    {
        // 185 seconds gives "03:05". Minutes wrap at 60, so the label shows no hours.
        int minute = (int)Mathf.Floor(second / 60) % 60;
        int sec = (int)second % 60;
        return minute.ToString().PadLeft(2, '0') + ":" + sec.ToString().PadLeft(2, '0');
    }

    void UpdateState()
    {

        if (mState == RageBattleState.GameState.NORMAL)
        {
            mlifeTime--;
            // Each tick under 10 sets the scale back to 1.5 and shrinks it to 1 over 0.5 seconds,
            // so the label pulses every second.
            if(mlifeTime < 10)
            {
                mTimeLabel.color = Color.red;
                mTimeLabel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                mTimeAnim.RunAction(Fight.ScaleTo.Create(0.5f, 1.0f, 1.0f, 1.0f));
            }
            if (mlifeTime <= 0)
            {
                mlifeTime = 0;
                ManagerHelper.GetControlManager().CreateCtrl(new object[] { "Fight", "RageBattle" });
                mState = RageBattleState.GameState.WAITRAGE;
            }

            mTimeLabel.text = difftimeToString(mlifeTime);
        }
        else if (mState == RageBattleState.GameState.WAITRAGE)
        {
            // The repeating call stops here, which makes RAGE a final state. The skill plays after
            // a one-second delay.
            CancelInvoke("UpdateState");
            mTimeAnim.RunAction(Fight.Sequence.Create(Fight.DelayTime.Create(1.0f),
                Fight.CallFunc.Create(() => { Fight.SkillManager.Instance.PlaySkill(Fight.Camp.Friend, 104); })));
            mState = RageBattleState.GameState.RAGE;
        }
    }
}

using UnityEngine;
using System.Collections.Generic;
using Fight;

/// <summary>
/// Runs actions (Fight.Sequence, DelayTime, CallFunc, ScaleTo) on this object, a step each
/// frame while the object is active. Several actions may run at once.
/// </summary>
public class ActionManager : MonoBehaviour
{
    private List<FiniteTimeAction> m_actions = new List<FiniteTimeAction>();

    public void RunAction(FiniteTimeAction action)
    {
        action.StartWithTarget(transform);
        m_actions.Add(action);
    }

    void Update()
    {
        // A copy, because an action may start another one (CallFunc) while it runs.
        List<FiniteTimeAction> running = new List<FiniteTimeAction>(m_actions);
        for (int i = 0; i < running.Count; ++i)
        {
            if (running[i].Step(Time.deltaTime) >= 0.0f)
            {
                m_actions.Remove(running[i]);
            }
        }
    }
}

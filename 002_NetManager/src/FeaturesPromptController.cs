using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The "new" prompts on the lobby's feature buttons: m_Prompts holds one mark per Feature, in the
/// enum's order, each shown while FeatureManager has the feature's condition met.
/// </summary>
public class FeaturesPromptController : MonoBehaviour
{
    private static FeaturesPromptController m_Instance = null;
    public static FeaturesPromptController Instance
    {
        get { return m_Instance; }
    }

    public List<GameObject> m_Prompts = new List<GameObject>();

    void Awake()
    {
        m_Instance = this;
    }

    void Update()
    {
        for (int i = 0; i < m_Prompts.Count; i++)
        {
            m_Prompts[i].SetActive(FeatureManager.GetInstance().IsMeetCondition((Feature)i));
        }
    }

    /// <summary>
    /// The player has opened the feature, so its prompt goes.
    /// </summary>
    public void CloseFeature(Feature feature)
    {
        FeatureManager.GetInstance().SetMeetCondition(feature, false);
    }

    /// <summary>
    /// The task prompt stays while a current task is finished and its reward not yet taken.
    /// </summary>
    public void TaskRefresh()
    {
        bool hasReward = false;
        List<Quest> quests = TaskDataManager.GetInstance().m_currentTaskList;
        for (int i = 0; i < quests.Count; i++)
        {
            if (quests[i].State == 1)
            {
                hasReward = true;
                break;
            }
        }
        FeatureManager.GetInstance().SetMeetCondition(Feature.Task, hasReward);
    }
}

using System.Collections.Generic;

/// <summary>
/// Which features have something new for the player (a level gained, a treasure found, a task
/// opened...). FeaturesPromptController shows a prompt on each such feature until it is closed.
/// </summary>
public class FeatureManager
{
    private static FeatureManager instance = null;

    private Dictionary<Feature, bool> m_MeetConditions = new Dictionary<Feature, bool>();

    public static FeatureManager GetInstance()
    {
        if (instance == null)
        {
            instance = new FeatureManager();
        }
        return instance;
    }

    public void SetMeetCondition(Feature feature, bool value)
    {
        m_MeetConditions[feature] = value;
    }

    public bool IsMeetCondition(Feature feature)
    {
        bool value;
        m_MeetConditions.TryGetValue(feature, out value);
        return value;
    }
}

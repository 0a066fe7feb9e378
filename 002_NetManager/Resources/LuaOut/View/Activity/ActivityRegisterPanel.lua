-- The 7-day login reward panel (Login7Reword shows the days); a tap closes it.
ActivityRegisterPanel = ActivityRegisterPanel or {}

function ActivityRegisterPanel.OnClick()
    GameObject.Destroy(ActivityRegisterPanel.gameObject)
end

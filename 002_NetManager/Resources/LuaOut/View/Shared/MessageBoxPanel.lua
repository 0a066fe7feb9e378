-- The shared message box shows the text it is given ("@key" is the localized text of key); a tap
-- closes it.
MessageBoxPanel = MessageBoxPanel or {}

function MessageBoxPanel.Init(go, text)
    if string.sub(text, 1, 1) == "@" then
        text = Localization.Get(string.sub(text, 2))
    end
    go.transform:FindChild("Label"):GetComponent(UILabel).text = text
end

function MessageBoxPanel.OnClick()
    GameObject.Destroy(MessageBoxPanel.gameObject)
end

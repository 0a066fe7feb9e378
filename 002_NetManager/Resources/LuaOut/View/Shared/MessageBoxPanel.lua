-- The shared message box shows the text it is given; a tap closes it.
MessageBoxPanel = {}

function MessageBoxPanel.Init(go, text)
    go.transform:FindChild("Label"):GetComponent(UILabel).text = text
end

function MessageBoxPanel.OnClick()
    GameObject.Destroy(MessageBoxPanel.gameObject)
end

/*
 * Shows the player level-up popup. Create places the prefab under the parent on its layer and
 * returns the component. The labels are filled separately through UpdateInfo. The confirm button
 * appears 1.5 seconds after Start. Confirming runs the callback and then destroys the popup.
 */
using UnityEngine;

public class PlayerLevelUpNotice : MonoBehaviour
{

    public UILabel LevelLabel;
    public UILabel powLabel;
    public UILabel diamondLabel;

    public UILabel m_curPow;
    public UILabel m_maxPow;
    public GameObject m_objNode;

    public UIButton confirmButton;

    public ConfirmDelegate confimCallback;

    // Use this for initialization
    void Start()
    {
        // Invoke finds the method by its name string, so renaming ShowComfimButton stops the
        // button from ever appearing.
        Invoke("ShowComfimButton", 1.5f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static PlayerLevelUpNotice Create(GameObject parent, int level, int pow, int diamond)
    {
        GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject("PlayerLevelUpNotice");
        GameObject obj = PublicTools.NewGameObject(prefab, Vector3.zero, parent);
        obj.layer = parent.layer;

        return obj.GetComponent<PlayerLevelUpNotice>();
    }

    public void UpdateInfo(int level, int pow, int diamond,int CurPow, int MaxPow)
    {
        LevelLabel.text = level.ToString();
        powLabel.text = pow.ToString();
        diamondLabel.text = diamond.ToString();
        // The current and maximum pow row is shown only when the two values differ: 30/60 is shown
        // and 60/60 is hidden.
        if (CurPow != MaxPow) {
            m_curPow.text = CurPow.ToString();
            m_maxPow.text = MaxPow.ToString();
            m_objNode.SetActive(true);
        }
        else {
            m_objNode.SetActive(false);
        }
        

    }

    public void OnConfirmButtonClick()
    {
        if (confimCallback != null)
        {
            confimCallback();
        }
        // Destroyed after the callback, so the callback can still read the popup.
        Destroy(gameObject);
    }

    public void ShowComfimButton()
    {
        confirmButton.gameObject.SetActive(true);
    }

    public delegate void ConfirmDelegate();
}

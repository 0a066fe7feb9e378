/*
 * On click, activates every object in the activate list and then deactivates every object in
 * deactivate. An object that is in both lists ends up inactive.
 */
using UnityEngine;

public class ToggleController : MonoBehaviour
{
    public System.Collections.Generic.List<GameObject> activate;
    public System.Collections.Generic.List<GameObject> deactivate;
    public void OnClick()
    {
        for (int i = 0; i < this.activate.Count; ++i)
        {
            this.activate[i].SetActive(true);
        }

        for (int i = 0; i < this.deactivate.Count; ++i)
        {
            this.deactivate[i].SetActive(false);
        }
    }
}

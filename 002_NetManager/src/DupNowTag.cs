/*
 * Shows either the normal-level tag or the boss-level tag, never both, as the bossLevel flag
 * decides.
 */
using UnityEngine;

public class DupNowTag : MonoBehaviour 
{
    public GameObject normalLevelTag;
    public GameObject bossLevelTag;
    void Start()
    {

    }

    void Update()
    {

    }    
    public void UpdateLevelTag(bool bossLevel)
    {
        normalLevelTag.SetActive(!bossLevel);        
        bossLevelTag.SetActive(bossLevel);
    }
}

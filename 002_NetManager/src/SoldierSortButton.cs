using UnityEngine;

/// <summary>
/// One sort button of the soldier card list: each click sorts by its key, descending first, then
/// flips the order.
/// </summary>
public class SoldierSortButton : MonoBehaviour
{
    public delegate void SoldierSortDelegate(SoldierSortBase sortBase, SortMode sortMode);

    public SoldierSortBase sortBase;
    public SoldierSortDelegate soldierSortCallback;
    private SortMode sortMode = SortMode.Ascending;

    void OnClick()
    {
        sortMode = sortMode == SortMode.Descending ? SortMode.Ascending : SortMode.Descending;
        if (soldierSortCallback != null)
        {
            soldierSortCallback(sortBase, sortMode);
        }
    }
}

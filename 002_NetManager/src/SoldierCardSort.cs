using System;
using UnityEngine;

/// <summary>
/// Orders soldier cards in a grid the way PlayerDataManager.GetSortedSoldiers orders the roster:
/// the chosen key highest first, ties by base Id highest first, and Descending turns that whole
/// order round.
/// </summary>
public class SoldierCardSort
{
    public static Comparison<Transform> GetSortComparison(SoldierSortBase sortBase, SortMode sortMode)
    {
        int sign = sortMode == SortMode.Descending ? -1 : 1;
        return delegate(Transform a, Transform b)
        {
            PlayerSoldier x = a.GetComponent<SoldierCard>().GetSoldier();
            PlayerSoldier y = b.GetComponent<SoldierCard>().GetSoldier();
            int result = CompareKey(x, y, sortBase);
            if (result == 0)
            {
                result = y.GetBaseData().Id - x.GetBaseData().Id;
            }
            return sign * result;
        };
    }

    private static int CompareKey(PlayerSoldier x, PlayerSoldier y, SoldierSortBase sortBase)
    {
        switch (sortBase)
        {
            case SoldierSortBase.Level:
                return y.lv - x.lv;
            case SoldierSortBase.Food:
                return y.Food.CompareTo(x.Food);
            case SoldierSortBase.ID:
                return y.id - x.id;
            case SoldierSortBase.Special:
                return y.GetModelData().Type - x.GetModelData().Type;
            default:
                return y.star - x.star;
        }
    }
}

using System.Collections.Generic;

/// <summary>
/// A chapter of special copies: its copies (entry) and progress, the id of the furthest copy open
/// in the chapter.
/// </summary>
public class SpecialInfoData
{
    public int chapter;
    public int progress;
    public List<SpecialCopiesData> entry;

    /// <summary>A win in copy copiesId used one of its entries.</summary>
    public void CalculateHasEnt(int copiesId)
    {
        for (int i = 0; i < entry.Count; i++)
        {
            if (entry[i].copiesId == copiesId)
            {
                entry[i].hasEnt++;
            }
        }
    }

    /// <summary>
    /// Copy copiesId was won, so the next copy of the chapter opens. Progress never moves back.
    /// </summary>
    public void CalculateProgress(int copiesId)
    {
        if (progress <= copiesId)
        {
            progress = copiesId + 1;
        }
    }
}

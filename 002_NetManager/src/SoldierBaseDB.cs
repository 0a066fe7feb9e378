/*
 * Base soldier data row with combat stats and a ModelId. GetModelData resolves the ModelId through
 * the DB data manager and caches the result.
 */
using System;

public class SoldierBaseDB
{
    public Int32 Id { get; set; }
    public Double Atk { get; set; }
    public Double HP { get; set; }
    public Double Crit { get; set; }
    public Double CritHurt { get; set; }
    public Double Dodge { get; set; }
    public Int32 ModelId { get; set; }

    private SoldierModel modelData = null;
    public SoldierModel GetModelData()
    {
        // A null lookup result is not kept, so the lookup runs again on the next call.
        if(null == modelData)
        {
            modelData = ManagerHelper.GetDBDataManager().GetSoldierModelById(ModelId);
        }

        return modelData;
    }
}

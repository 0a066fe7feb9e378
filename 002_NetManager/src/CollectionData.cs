using System.Collections.Generic;

/// <summary>
/// Reply of connector.soldierHandler.getCollectionData (and friendHandler.friendCollection).
/// </summary>
public class CollectionData
{
    public List<CollectionSoldierData> soldierData;
    public List<CollectionGroupData> groupData;
}

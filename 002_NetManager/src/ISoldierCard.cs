/// <summary>
/// Card contract for dragging, dropping or cancelling a PlayerSoldier, showing its info, and adding
/// or removing SoldierCard entries in a sell list.
/// </summary>
public interface ISoldierCard
{
	void StartDragSoldierCard(PlayerSoldier pSoldier);

	void DropDraggingSoldier(PlayerSoldier pSoldier);

	void CancelDragSoldierCard(PlayerSoldier pSoldier);

	void ShowSoldierCardInfo(PlayerSoldier pSoldier);

	void AddToSellList(SoldierCard card);

	void RemoveFromSellList(SoldierCard card);
}

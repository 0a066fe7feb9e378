/// <summary>
/// Contract for dragging a PlayerSoldier from or to an int index, with cancel.
/// </summary>
public interface IResourceSoldier
{
	PlayerSoldier GetDraggingSoldier();

	void StartDragSoldier(int mIndex, PlayerSoldier pSoldier);

	void DropDraggingSoldier(int mIndex);

	void CancelDragSoldier();
}

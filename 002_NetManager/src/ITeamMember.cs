/// <summary>
/// Declares the same four drag members as IResourceSoldier, as a separate interface.
/// </summary>
public interface ITeamMember
{
	PlayerSoldier GetDraggingSoldier();

	void StartDragSoldier(int mIndex, PlayerSoldier pSoldier);

	void DropDraggingSoldier(int mIndex);

	void CancelDragSoldier();
}

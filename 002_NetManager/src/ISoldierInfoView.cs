/// <summary>
/// Actions on one PlayerSoldier: evolve, upgrade, sell, or change its lock state.
/// </summary>
public interface ISoldierInfoView
{
	void EvolveSoldier(PlayerSoldier pSoldier);

	void UpgradeSoldier(PlayerSoldier pSoldier);

	void SellSoldier(PlayerSoldier pSoldier);

	void ChangeSoldierLockState(PlayerSoldier pSoldier);
}

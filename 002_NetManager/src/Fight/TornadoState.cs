/*
 * Six internal tornado states, declared None through FinishTornado and valued 0 to 5.
 */
namespace Fight
{
	internal enum TornadoState
	{
		None,
		ScaleScreen,
		WindRunning,
		WaitWindRuningEnd,
		ResumeScaleScreen,
		FinishTornado
	}
}

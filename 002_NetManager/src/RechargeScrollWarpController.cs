using UnityEngine;

/// <summary>
/// The scroll view of the recharge screen. RechargeSelfController only holds it; nothing is filled
/// from code.
/// </summary>
public class RechargeScrollWarpController : MonoBehaviour
{
}

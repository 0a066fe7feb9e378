/*
 * Invite button that sends a friend request carrying its Num, which stays -100 unless set on the
 * object.
 */
using UnityEngine;
/// <summary>
/// 赠送体力信息
/// </summary>
public class FriendInviteEveryInfo : MonoBehaviour
{
    public int Num = -100;           //编号	
    public void ClickInviteButton()
    {
        NetManager.FriendDataReq.SendRequestFriendApplyData(Num);
    }
}

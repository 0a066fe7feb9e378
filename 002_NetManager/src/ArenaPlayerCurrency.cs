/*
 * Refreshes the currency bar every frame from the current PlayerInfo. It does nothing while no
 * player info exists and skips any label left unassigned.
 */
using UnityEngine;

public class ArenaPlayerCurrency : MonoBehaviour
{

    public UILabel powLabel;
    public UILabel goldLabel;
    public UILabel rubyLabel;
    public UILabel friendLabel;
    public UILabel maxPowTag;

    void Start()
    {

    }

    void Update()
    {

        PlayerInfo player = ManagerHelper.GetGameDataManager().GetPlayerInfo();
        if (player == null)
        {
            return;
        }

        if (powLabel != null)
        {
            // NGUI colour markup tints the slash and the maximum: the bracketed hex opens the
            // colour and [-] closes it.
            powLabel.text = player.SpPower.ToString() + "[ACD3F4]/" + player.MaxSp.ToString() + "[-]";
            if (player.SpPower < player.MaxSp)
            {
                // Below the maximum the tag shows the next recovery time as mm:ss, so 125 seconds
                // gives 02:05. maxPowTag must be assigned whenever powLabel is.
                int time = ArenaPowRecover.GetPowRecover().GetNextRecoverTime();
                int minute = time / 60;
                int second = time % 60;
                maxPowTag.text = minute.ToString("D2") + ":" + second.ToString("D2");

            }
            else
            {
                maxPowTag.text = Localization.Get("Arena_ArenaPlayerCurrencu_max");
            }
        }
        if (goldLabel != null)
        {
            goldLabel.text = player.Gold.ToString();
        }
        if (rubyLabel != null)
        {
            rubyLabel.text = player.Diamond.ToString();
        }
        if (friendLabel != null)
        {
            friendLabel.text = player.Friend.ToString();
        }
    }
}

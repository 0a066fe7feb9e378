/// <summary>
/// VIP state; playerVIPInfo.flag is 1 while the player is VIP.
/// </summary>
public class VIPData
{
    public PlayerVIPInfo playerVIPInfo;

    public class PlayerVIPInfo
    {
        public int flag;
    }
}

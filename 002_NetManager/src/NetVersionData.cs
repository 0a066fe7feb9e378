/// <summary>
/// Reply of connector.playerHandler.getDataVersion: counts of new roulette, mail and friend
/// application data; above 0 shows the "new" marks.
/// </summary>
public class NetVersionData
{
    public int rouletteVersion;
    public int mailVersion;
    public int fApplyVersion;
}

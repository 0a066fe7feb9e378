/// <summary>
/// Reply of connector.playerHandler.getDataVersion: counts of new roulette and mail data; above 0
/// shows the lobby's "new" marks.
/// </summary>
public class NetVersionData
{
    public int rouletteVersion;
    public int mailVersion;
}

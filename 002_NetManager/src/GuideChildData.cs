/// <summary>
/// A guide step: its Id and the Guide it belongs to.
/// </summary>
public class GuideChildData
{
    public int Id;
    public int Guide;

    public static GuideChildData Create(GuideTempDB data)
    {
        GuideChildData step = new GuideChildData();
        step.Id = data.Id;
        step.Guide = data.Guide;
        return step;
    }
}

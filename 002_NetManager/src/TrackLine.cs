/// <summary>
/// Track lines TOP and BOTTOM, with NONE as the zero default.
/// </summary>
public enum TrackLine
{
    NONE,
    TOP,
    BOTTOM,
}

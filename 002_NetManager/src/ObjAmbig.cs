/// <summary>
/// Indicates where to search for an object.
/// </summary>
public enum ObjAmbig
{
    /// <summary>
    /// None is 0, so an unset ObjAmbig field reads as None.
    /// </summary>
    None,
    U3dObj,
    NetObj,
    All
}

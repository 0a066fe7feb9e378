/// <summary>
/// The errcode of a server reply: -1 is success, any other value is a code of the errorcode table.
/// </summary>
public enum NetErrorCode
{
    Success = -1,
}

public enum eErrorCode
{
    SUCCESS = -1,
}

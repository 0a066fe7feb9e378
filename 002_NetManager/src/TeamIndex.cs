/// <summary>
/// Two team slots, with A as 0 and B as 1.
/// </summary>
public enum TeamIndex
{
    A,
    B,
}

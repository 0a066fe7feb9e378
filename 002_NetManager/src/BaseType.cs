/// <summary>
/// SoldierModel.Type of the special soldiers: a Gold soldier is star-up material and is never fed
/// as upgrade material.
/// </summary>
public enum BaseType
{
    Gold = 8,
}

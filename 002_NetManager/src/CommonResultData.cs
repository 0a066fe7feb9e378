/// <summary>The data of a reply that carries nothing but its codes.</summary>
public class CommonResultData
{
}

/// <summary>A reply read only for its errcode.</summary>
public class NetBaseData
{
    public int errcode;
}

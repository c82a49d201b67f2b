/// <summary>
/// Network state with a single member, NONE, whose value is 0.
/// </summary>
public enum NETWORK_TYPE
{
    NONE,
}

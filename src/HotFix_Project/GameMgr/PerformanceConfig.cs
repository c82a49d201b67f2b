/// <summary>
/// Subclasses ServiceConfig without adding or overriding any members.
/// </summary>
public class PerformanceConfig : ServiceConfig
{
}

/// <summary>
/// Wash station item row, with every column taken from ServiceConfig.
/// </summary>
public class WashConfig : ServiceConfig
{
}

/// <summary>
/// Repair station item row, with every column taken from ServiceConfig.
/// </summary>
public class RepairConfig : ServiceConfig
{
}

/// <summary>
/// A config row that adds no fields to ServiceConfig.
/// </summary>
public class PaintConfig : ServiceConfig
{
}

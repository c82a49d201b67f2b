/// <summary>
/// One localized text row: an id and its text in three languages.
/// </summary>
public class MultConfig : GameConfigDataBase
{
    public string ChineseSimplified;
    public string English;
    public string ChineseTraditional;
}

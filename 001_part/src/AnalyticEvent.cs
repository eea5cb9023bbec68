/// <summary>
/// An analytics event: its name and four values.
/// </summary>
public class AnalyticEvent
{
    public readonly string Name;
    public readonly string[] Values;

    public AnalyticEvent(string name, string value1, string value2, string value3, string value4)
    {
        Name = name;
        Values = new string[] { value1, value2, value3, value4 };
    }
}

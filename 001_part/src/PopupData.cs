/// <summary>
/// A popup's title and message, as UILoc keys.
/// </summary>
public class PopupData
{
    public static readonly PopupData INSUFFICIENT_COINS = new PopupData("PopupInsufficientCoinsTitle", "PopupInsufficientCoinsMessage");

    public readonly string title;
    public readonly string message;

    public PopupData(string title, string message)
    {
        this.title = title;
        this.message = message;
    }
}

/// <summary>
/// A window with only the base open and close behaviour.
/// </summary>
public class Window_AlreadyBuyTip : WindowBase {
}

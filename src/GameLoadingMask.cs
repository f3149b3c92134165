/// <summary>
/// The in-game loading mask; it hides itself when its Timeout runs out.
/// </summary>
public class GameLoadingMask : BasicLoadingMask {
}

/// <summary>
/// The sign-in state and the failure count, kept across scenes.
/// </summary>
public static class GameVars {
	public static bool isLoggedIn = false;
	public static int timesFailed = 0;
}

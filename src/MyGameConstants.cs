/// <summary>
/// PlayerPrefs keys shared by the menus and the mission scene.
/// </summary>
public static class MyGameConstants {

	// The level picked to play.
	public const string currentLevelPref = "CurrentLevel";
	// The highest level the player may pick.
	public const string unlockedLevelPref = "UnlockedLevel";
}

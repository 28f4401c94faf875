public class GameConstants {
	// PlayerPrefs key that holds 1 once the player has removed ads.
	public const string remove_Ads_Preference_Tag = "RemoveAds";
}

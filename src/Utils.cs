using UnityEngine;

/// <summary>
/// Sizes given for the 800×480 screen that the buttons are laid out for, scaled to the screen.
/// </summary>
public class Utils {

	public static float getX (float x) {
		return x * Screen.width / 800.0f;
	}

	public static float getY (float y) {
		return y * Screen.height / 480.0f;
	}
}

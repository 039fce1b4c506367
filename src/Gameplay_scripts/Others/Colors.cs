/*
 * Defines shared named color constants: general greens, blues, greys and reds, colors for win,
 * draw, loss, unknown and upcoming results, bullet colors, and home and away colors.
 */
using UnityEngine;

/// <summary>
/// Each channel is written as a 0–255 value divided by 255 to get Unity's 0–1 range, and alpha
/// keeps the three-argument constructor's default of 1. For example, 58/255 gives about 0.227.
/// </summary>
public class Colors {
    public static Color LIGHT_GREEN = new Color (58f / 255f, 181f / 255f, 74f / 255f);
    public static Color DARK_GREEN = new Color (0f / 255f, 130f / 255f, 60f / 255f);
    public static Color LIGHT_BLUE = new Color (41f / 255f, 171f / 255f, 226f / 255f);
    public static Color LIGHT_GREY = new Color (179f / 255f, 179f / 255f, 179f / 255f);
    public static Color LIGHT_RED = new Color (255f / 255f, 153f / 255f, 153f / 255f);
    public static Color DARK_GREY = new Color (83f / 255f, 83f / 255f, 83f / 255f);
    public static Color RED = new Color (255f / 255f, 30f / 255f, 38f / 255f);
	public static Color COLOR_WIN = new Color(140f/ 255f, 189f/ 255f, 54f/ 255f);
	public static Color COLOR_DRAW = new Color(161f/ 255f, 161f/ 255f, 161f/ 255f);
	/// <summary>
	/// Integer numerators still divide as floats because the divisor is 255f, so 187/255f is about
	/// 0.733 rather than 0.
	/// </summary>
	public static Color COLOR_LOSS = new Color(187/ 255f, 36/ 255f, 40/ 255f);
	public static Color COLOR_UNKNOWN = new Color(247/ 255f, 147/ 255f, 30/ 255f);
	public static Color COLOR_UPCOMING = new Color(29/ 255f, 158/ 255f, 173/ 255f);
	public static Color BULLET_GREEN = new Color(18/ 255f, 208/ 255f, 0/ 255f);
	public static Color BULLET_ORANGE = new Color(221/ 255f, 115/ 255f, 0/ 255f);
	public static Color BULLET_RED = new Color(204/ 255f, 0/ 255f, 0/ 255f);
	public static Color BULLET_YELLOW = new Color(255/ 255f, 255/ 255f, 0/ 255f);
	public static Color HOME = new Color(255/ 255f, 0/ 255f, 0/ 255f);
	public static Color AWAY = new Color(0/ 255f, 0/ 255f, 255/ 255f);
}

/*
 * Holds the game's fixed colour values as Color32 constants and builds three named gradients from
 * them. Each gradient lists colour stops at positions from 0 to 1. The constants must stay
 * declared above the gradients, because static field initializers run in textual order and a
 * gradient placed first would read default colours.
 */
using UnityEngine;

public static class Palette
{
	/// <summary>
	/// Grey-to-black neutrals, from lightest to darkest.
	/// </summary>
	public static readonly Color32 SLATE = new Color32(88, 94, 97, 255);
	public static readonly Color32 GUNMETAL = new Color32(33, 33, 33, 255);
	public static readonly Color32 BLACK = new Color32(0, 0, 0, 255);

	/// <summary>
	/// Metal tones, from lightest to darkest; TARNISH, BRONZE and GOLD feed the METAL gradient.
	/// </summary>
	public static readonly Color32 GOLD = new Color32(203, 169, 72, 255);
	public static readonly Color32 BRONZE = new Color32(150, 96, 6, 255);
	public static readonly Color32 TARNISH = new Color32(72, 43, 15, 255);

	public static readonly Color32 WHITE = new Color32(255, 255, 255, 255);

	/// <summary>
	/// Fire ramp from pale yellow (FIRE1) to near-black red (FIRE6).
	/// </summary>
	public static readonly Color32 FIRE1 = new Color32(243, 232, 168, 255);
	public static readonly Color32 FIRE2 = new Color32(246, 175, 78, 255);
	public static readonly Color32 FIRE3 = new Color32(219, 97, 28, 255);
	public static readonly Color32 FIRE4 = new Color32(160, 44, 21, 255);
	public static readonly Color32 FIRE5 = new Color32(115, 22, 13, 255);
	public static readonly Color32 FIRE6 = new Color32(52, 10, 4, 255);

	public static readonly Color32 RG1 = new Color32(255, 214, 140, 255);
	public static readonly Color32 RG2 = new Color32(252, 183, 90, 255);
	public static readonly Color32 RG3 = new Color32(195, 129, 33, 255);
	public static readonly Color32 RG4 = new Color32(158, 88, 2, 255);
	public static readonly Color32 RG5 = new Color32(90, 50, 1, 255);
	
	/// <summary>
	/// Runs from darkest at 0 to brightest at 1 in even 0.2 steps; the (Color) cast converts the
	/// 0-255 bytes to 0-1 floats.
	/// </summary>
	public static readonly Gradient FIRE = new Gradient
		(
		new GradientColor((Color)FIRE6, 0f),
		new GradientColor((Color)FIRE5, 0.2f),
		new GradientColor((Color)FIRE4, 0.4f),
		new GradientColor((Color)FIRE3, 0.6f),
		new GradientColor((Color)FIRE2, 0.8f),
		new GradientColor((Color)FIRE1, 1f)
		);

	/// <summary>
	/// Stops are uneven, so the gold band spans 0.4 to 0.8 and the last 0.2 brightens to the fire
	/// ramp's palest colour.
	/// </summary>
	public static readonly Gradient METAL = new Gradient
		(
		new GradientColor((Color)TARNISH, 0f),
		new GradientColor((Color)BRONZE, 0.4f),
		new GradientColor((Color)GOLD, 0.8f),
		new GradientColor((Color)FIRE1, 1f)
		);

	/// <summary>
	/// Unlike FIRE, this ramp goes from lightest at 0 to darkest at 1, in quarter steps.
	/// </summary>
	public static readonly Gradient RG = new Gradient
		(
		new GradientColor((Color)RG1, 0f),
		new GradientColor((Color)RG2, 0.25f),
		new GradientColor((Color)RG3, 0.5f),
		new GradientColor((Color)RG4, 0.75f),
		new GradientColor((Color)RG5, 1)
		);
}

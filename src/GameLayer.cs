/// <summary>
/// Physics layer numbers, as set in the scene; same numbers as GameLayers. Layer 19 (one-way
/// platform) is compared as a literal in Ninja.
/// </summary>
public enum GameLayer
{
	/// <summary>
	/// The ninja's body.
	/// </summary>
	NinjaLayer = 9,
	/// <summary>
	/// Thrown shurikens.
	/// </summary>
	Sword = 10,
	/// <summary>
	/// The ninja's pickup trigger, the only layer the pickups react to.
	/// </summary>
	NinjaTrigger = 14,
}

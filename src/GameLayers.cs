/// <summary>
/// Physics layer numbers, as set in the scene, compared with gameObject.layer.
/// Same numbers as GameLayer: localPlayer = NinjaLayer, playerAttack = Sword.
/// </summary>
public enum GameLayers
{
	/// <summary>
	/// The ninja's body.
	/// </summary>
	localPlayer = 9,
	/// <summary>
	/// Thrown shurikens.
	/// </summary>
	playerAttack = 10,
	/// <summary>
	/// The ninja's damage box (NinjaDamageBox).
	/// </summary>
	ninjaAttack = 11,
}

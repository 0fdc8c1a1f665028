using UnityEngine;

/// <summary>
/// Base of every screen kept on the UIPanelManager stack.
/// </summary>
public class UIPanel : MonoBehaviour
{
	/// <summary>
	/// Returns true when the panel handled the back press; false lets the panel beneath be asked.
	/// </summary>
	public virtual bool BackButtonPressed()
	{
		return false;
	}
}

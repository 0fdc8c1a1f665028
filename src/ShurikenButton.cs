using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One shuriken in the upgrade screen's chooser; LoadShurikenButtons builds and selects them.
/// </summary>
public class ShurikenButton : MonoBehaviour
{
	public ShurikenData m_shurikenData;

	public Image shurikenImage;
	public Image newImage;
	public GameObject lockedImage;
	public GameObject selectedImage;

	public void InitShurikenButton(ShurikenData shurikenData)
	{
		m_shurikenData = shurikenData;
		shurikenImage.overrideSprite = shurikenData.shurikenAnimation.sprites[0];
		newImage.enabled = false;
	}

	/// <summary>
	/// A locked button cannot be clicked, so a locked shuriken cannot be picked.
	/// </summary>
	public void SetLocked(bool locked)
	{
		lockedImage.SetActive(locked);
		GetComponent<Button>().interactable = !locked;
	}

	public void SetSelected(bool selected)
	{
		selectedImage.SetActive(selected);
	}
}

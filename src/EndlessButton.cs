using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu entry to the endless run, with the best distance; locked below the needed level.
/// </summary>
public class EndlessButton : MonoBehaviour
{
	public Button button;
	public Text highScoreText;
	public Text lockedText;

	public void SetAvailable(bool available, int highScore)
	{
		button.interactable = available;
		highScoreText.gameObject.SetActive(available);
		lockedText.gameObject.SetActive(!available);

		highScoreText.text = string.Format(Language.Get("BEST_HIGH_SCORE"), highScore);
		lockedText.text = Language.Get("ENDLESS_LOCKED");
	}
}

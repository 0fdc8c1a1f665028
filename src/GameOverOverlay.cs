/*
 * Plays the end-of-level overlay. The ninja sprite is placed at a start point, tweened to an end
 * point over one second, and the background fades in over about one second of unscaled time. Then
 * the level is ended, the time scale is set back to 1, and a win or lose animation plays before
 * the matching panel's next button appears. Awake registers the overlay with the game manager. The
 * fade uses unscaled time, so it still runs when the time scale is 0.
 */
using UnityEngine;
using System.Collections;

public class GameOverOverlay : MonoBehaviour {
	
	public SpriteRenderer background;
	
	public GRSpriteAnimator ninjaAnimator;
	public GRSpriteAnimator shineAnimator;
	public GameObject ninja;
	public Transform ninjaEndPos;
	public Transform ninjaStartPos;
	
	public void Awake()
	{
		GameManager.instance.gameOverOverlay = this;
	}
	
	public void ShowWinOverlay(bool endless)
	{
		StartCoroutine(DoShowWinOverlay(endless));
	}
	
	private IEnumerator DoShowWinOverlay(bool endless)
	{
		shineAnimator.gameObject.SetActive(false);
		
		ninja.transform.position = ninjaStartPos.position;
		
		ninjaAnimator.PlayAnim("ninja_jump_finish", true);
		
		GoKitLite.instance.positionTo(ninja.transform, 1, ninjaEndPos.position);

		Color c = background.color;
		c.a = 0;
		
		float t = 0;
		// Alpha is set before time is added, so the last frame inside the loop can be just under
		// 1; the lines after the loop set it to exactly 1.
		while(t <= 1)
		{
			c.a = t;
			background.color = c;
			yield return 0;
			t += Time.unscaledDeltaTime;
		}
		
		c.a = 1;
		background.color = c;
		
		// The time scale is reset here, after the fade, because the WaitForSeconds below counts
		// scaled time and would not advance while it is 0.
		LevelManager.EndLevel();
		Time.timeScale = 1;
		
		ninjaAnimator.PlayAnim("win_ninja", false);
		
		// Waits the length of the win animation plus 0.1 s, so the shine starts only after the
		// ninja animation has finished.
		yield return new WaitForSeconds(ninjaAnimator.GetAnim("win_ninja").animLength + .1f);

		shineAnimator.gameObject.SetActive(true);
		shineAnimator.PlayAnim("win_shine", false);
		
		if (endless){
			EndlessFinishPanel.ShowNextButton();
		}
		else {
			WinPanel.ShowNextButton();
		}
	}

	
	
	public void ShowLoseOverlay(bool endless)
	{
		StartCoroutine(DoShowLoseOverlay(endless));
	}
	
	private IEnumerator DoShowLoseOverlay(bool endless)
	{
		shineAnimator.gameObject.SetActive(false);

		ninja.transform.position = ninjaStartPos.position;
		
		ninjaAnimator.PlayAnim("ninja_jump_finish", true);
		
		GoKitLite.instance.positionTo(ninja.transform, 1, ninjaEndPos.position);
		
		Color c = background.color;
		c.a = 0;
		
		float t = 0;
		while(t <= 1)
		{
			c.a = t;
			background.color = c;
			yield return 0;
			t += Time.unscaledDeltaTime;
		}
		
		c.a = 1;
		background.color = c;
		
		LevelManager.EndLevel();
		Time.timeScale = 1;
		
		// Unlike the win path, there is no wait here, so the next button is shown as soon as the
		// lose animation starts.
		ninjaAnimator.PlayAnim("lose_ninja", false);

		if (endless){
			EndlessFinishPanel.ShowNextButton();
		}
		else {
			FailedPanel.ShowNextButton();
		}
	}
}

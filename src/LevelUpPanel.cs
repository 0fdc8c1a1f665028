/*
 * Shows the level-up reward. ShowPanel plays the sound and the intro sprite animation, fills in
 * the gem count and the new level, and hides the next button until the animation's finish event
 * shows it. The finish handler is subscribed only while the panel is enabled. PlayOutro hides the
 * button and returns through GameManager.InGameToUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpPanel : UIPanel {

	public Image gemImage;
	public Text numberText;
	public Button nextButton;
	public Text levelUpNumberText;
	
	public UISpriteAnimation spriteAnimationIntro;

	private void OnEnable()
	{
		spriteAnimationIntro.OnAnimationFinished += ShowCollectButton;
	}

	private void OnDisable()
	{
		spriteAnimationIntro.OnAnimationFinished -= ShowCollectButton;
	}
	
	public void ShowPanel(int gemAmount)
	{
		SoundEffects.PlaySoundFX(SoundEffects.soundList.levelUp);

		spriteAnimationIntro.gameObject.SetActive(true);
		nextButton.gameObject.SetActive(false);
		
		numberText.text = string.Format(Language.Get("NUMBER_OF_GEMS_MESSAGE"), gemAmount.ToString());
		
		spriteAnimationIntro.Play();
		
		levelUpNumberText.text = PlayerStats.GetExperienceLevel().ToString();
	}
	
	private void ShowCollectButton()
	{
		nextButton.gameObject.SetActive(true);
	}
	
	public void PlayOutro()
	{
		nextButton.gameObject.SetActive(false);

		CloseLevelUp();
	}
	
	private void CloseLevelUp()
	{
		GameManager.instance.InGameToUpdate();
	}
}

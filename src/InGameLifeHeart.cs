/*
 * Holds one HUD heart slot: it switches between full and empty sprites through overrideSprite,
 * reports fullness by comparing that sprite, and hides by disabling the Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameLifeHeart : MonoBehaviour {

	public Image heartImage;
	public Sprite fullHeart;
	public Sprite emptyHeart;
	
	public void SetHeart(bool full)
	{
		if (full){
			heartImage.overrideSprite = fullHeart;
		}
		else {
			heartImage.overrideSprite = emptyHeart;
		}
	}

	public bool IsHeartFull()
	{
		if (heartImage.overrideSprite == fullHeart){
			return true;
		}
		
		return false;
	}

	public void HideImage(bool hide)
	{
		heartImage.enabled = !hide;
	}
}

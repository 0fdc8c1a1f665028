/*
 * Shows one upgrade track: a localized title, a price coloured by whether PlayerStats.PlayerGold
 * covers it, and a row of level pips filled up to the current level. BlinkNewBar then animates the
 * newest pip, using the level remembered from the last UpdateText call.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeButton : MonoBehaviour
{
    public string titleKey = string.Empty;

    public Text descText;
    public Text priceText;
    
    public Image[] levelImages;

    public Sprite emptyLevel;
    public Sprite fullLevel;
    public Sprite highlightLevel;

    public GameObject priceBox;

    public Color affordPriceColor = Color.white;
    public Color notAffordPriceColor = Color.red;

    int currentLevel;

    public void UpdateText(int level, int maxLevel, int price)
    {
        descText.text = Language.Get(titleKey);
        priceText.text = price.ToString();

        int playerGold = PlayerStats.PlayerGold;
        bool canAfford = playerGold >= price;


        // At the top level the price box and price text are hidden, and the afford colour is left
        // unset.
        if (level == maxLevel)
        {
            priceBox.SetActive(false);
            priceText.enabled = false;
        }
        else
        {
            priceBox.SetActive(true);
            priceText.enabled = true;
            priceText.color = canAfford ? affordPriceColor : notAffordPriceColor;
        }

        currentLevel = level;

        // Only the first maxLevel images are touched, so levelImages needs at least maxLevel
        // entries; for example, level 2 of 5 fills pips 0 and 1 and empties pips 2 to 4.
        for (int i = 0; i < maxLevel; i++)
        {
            if (level > i)
            {
                levelImages[i].overrideSprite = fullLevel;
            }
            else
            {
                levelImages[i].overrideSprite = emptyLevel;
            }
        }
    }

    public void BlinkNewBar(UpgradeAnimation upgradeAnimation)
    {
        // Set the current level to be empty for the animation
        levelImages[currentLevel - 1].overrideSprite = emptyLevel;

        // Update the animation and start it
        upgradeAnimation.gameObject.SetActive(true);
        // Needs a prior UpdateText call with a level of at least one, because the newest filled
        // pip sits at index level minus one.
        int index = currentLevel - 1;
        RectTransform animationRect = upgradeAnimation.GetComponent<RectTransform>();
        animationRect.position = levelImages[index].rectTransform.position;

        upgradeAnimation.PlayAnimation(AnimationFinished);
    }

    private void AnimationFinished()
    {
        // Called when animation is finished
        levelImages[currentLevel - 1].overrideSprite = fullLevel;
        
    }
}

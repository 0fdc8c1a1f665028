/*
 * Flashes the background to a random lightning sprite, with a sound, at random intervals. Each
 * flash is held for 0.2 to 0.5 seconds, then backgroundTexture returns and a new wait of 0.01 to 6
 * seconds is chosen, all on unscaled time.
 */
using UnityEngine;

public class WinUpgradePanelBackground : MonoBehaviour {

    public SpriteRenderer image;
    public Sprite backgroundTexture;
    public Sprite[] lightningTexture;

    private float holdFlashFor = 0;
    bool showingLightning = false;

    private float flashTimeMin = 0.2f;
    private float flashTimeMax = 0.5f;

    private float nextFlashMin = 0.01f;
    private float nextFlashMax = 6f;
    private float nextFlashIn = 10f;

	// Use this for initialization
	void Start ()
    {
        SetMainImage();
        SetNextFlashTime();
	}
	
	// Update is called once per frame
	void Update ()
    {
		// Only one branch runs per frame, so ending a flash takes priority, and the frame that
		// starts a flash does not count down its hold time.
		if (showingLightning && holdFlashFor <= 0f)
        {
            showingLightning = false;
            SetMainImage();

            SetNextFlashTime();
        }
        else if (nextFlashIn <= 0f && !showingLightning)
        {
            showingLightning = true;
            SetRandomImage();

            SoundEffects.PlaySoundFX(SoundEffects.soundList.lightning);
        }
        else if (showingLightning)
        {
            // holdFlashFor counts down only while the flash shows, while nextFlashIn counts down
            // every frame.
            holdFlashFor -= Time.unscaledDeltaTime;
        }
        // nextFlashIn keeps falling during a flash, but ending the flash calls SetNextFlashTime,
        // so a fresh wait starts when the flash ends.
        nextFlashIn -= Time.unscaledDeltaTime;
	}

    private void SetNextFlashTime()
    {
        nextFlashIn = UnityEngine.Random.Range(nextFlashMin, nextFlashMax);
        holdFlashFor = UnityEngine.Random.Range(flashTimeMin, flashTimeMax);
    }

    private void SetRandomImage()
    {
        int randomIndex = UnityEngine.Random.Range(0, lightningTexture.Length);
        image.sprite = lightningTexture[randomIndex];
    }

    private void SetMainImage()
    {
        image.sprite = backgroundTexture;
    }

}

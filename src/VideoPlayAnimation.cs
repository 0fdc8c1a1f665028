/*
 * Loops animationImages on a button image at framesPerSecond using unscaled time, so the loop
 * keeps running when Time.timeScale is zero. SetAvailable(false) shows lockedImage, disables the
 * button and stops the loop.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoPlayAnimation : MonoBehaviour
{
    public Image buttonImage;
    public Sprite[] animationImages;

    private int currentFrame;
    private int lastFrame;
    private float currentTime;
    private float updateTime;

    public float framesPerSecond = 15f;

    private bool videoAvailable = true;

    public Sprite lockedImage;

    public Button button;

    public VideoPlayAnimation videoAnimation;



    // Use this for initialization
    void Start()
    {
        button = GetComponent<Button>();
        // At the default of 15 frames per second, each frame lasts about 0.067 seconds.
        updateTime = 1 / framesPerSecond;
        buttonImage.overrideSprite = animationImages[0];
        lastFrame = 0;
        currentFrame = 0;
    }

    public void SetAvailable(bool available)
    {
        videoAvailable = available;
        if (videoAvailable == false)
        {
            buttonImage.overrideSprite = lockedImage;
            button.interactable = false;
            // videoAnimation is a separate VideoPlayAnimation whose object is hidden or shown
            // together with this one's availability.
            videoAnimation.gameObject.SetActive(false);
        }
        else
        {
            buttonImage.overrideSprite = animationImages[0];
            button.interactable = true;
            videoAnimation.gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (videoAvailable)
        {
            currentTime += Time.unscaledDeltaTime;
            if (currentTime >= updateTime)
            {
                // The timer is reset to zero rather than reduced by updateTime, so leftover time
                // is dropped and at most one frame advances per Update.
                currentTime = 0;
                currentFrame++;

                if (currentFrame >= animationImages.Length)
                {
                    currentFrame = 0;
                }
            }

            // The sprite is reassigned only when the frame has changed.
            if (lastFrame != currentFrame)
            {
                buttonImage.overrideSprite = animationImages[currentFrame];
                lastFrame = currentFrame;
            }
        }
    }
}

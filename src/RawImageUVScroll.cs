using UnityEngine;
using UnityEngine.UI;

public class RawImageUVScroll : MonoBehaviour
{
	public RawImage rawImage;

	public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);

	Vector2 uvOffset = Vector2.zero;

	/// <summary>
	/// Scrolls using unscaled time, so it keeps moving while the game is paused. The offset wraps
	/// at 1 so it keeps its precision.
	/// </summary>
	void LateUpdate()
    {
		uvOffset += (uvAnimationRate * Time.unscaledDeltaTime);
		uvOffset.x %= 1f;
		uvOffset.y %= 1f;

        if (rawImage.enabled)
        {
            Rect uv = rawImage.uvRect;
            Vector2 newOffset = uvOffset;
            newOffset.y = newOffset.y % 1f;
            uv.position = newOffset;
            rawImage.uvRect = uv;
        }
	}
}

/*
 * Provides a fading trail sprite. StartTrail assigns the sprite and resets scale, colour and
 * progress. Update then shrinks it from 1 to 0 while fading alpha to 0, and despawns it to the
 * pool when done.
 */
using UnityEngine;

public class ShurikenTrail : MonoBehaviour
{

	public Transform m_thisTransform;
	public SpriteRenderer m_spriteRenderer;
	private bool animate = false;
	private float scaleValue = 1f;
	private float scaleTime = 1f;
	private float scaleSpeed = 5f;
	private Color transparentColor = new Color(255, 255, 255, 0);

	public void StartTrail (Sprite texture)
	{
		m_spriteRenderer.sprite = texture;
		m_thisTransform.localScale = Vector3.one;
		m_spriteRenderer.color = Color.white;
		animate = true;
		scaleTime = 0f;
	}
	// Update is called once per frame
	public void Update ()
	{
		if (animate)
		{
			float scale = Mathf.Lerp(1f, 0f, scaleTime);
			m_thisTransform.localScale = new Vector3(scale, scale, scale);
			
			Color newCol = Color.Lerp(Color.white,transparentColor,scaleTime);
			m_spriteRenderer.color = newCol;
			
			// Progress advances at scaleSpeed per second; at 5, the trail finishes in 0.2 seconds.
			scaleTime += Time.deltaTime * scaleSpeed;
			if (scaleTime >= 1f)
			{
				scaleTime = 1f;
				animate = false;
				TrashMan.despawn(gameObject);
			}
		}
	}
}

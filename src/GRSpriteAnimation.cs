using System;
using UnityEngine;

/// <summary>
/// A named sprite clip played by GRSpriteAnimator.
/// </summary>
[Serializable]
public class GRSpriteAnimation
{
	public string name;
	public Sprite[] sprites;
	public float frameRate = 12f;
	public bool loop = true;

	/// <summary>
	/// Set by the animator: true from PlayAnim until a non-looping clip ends or another clip starts.
	/// </summary>
	[NonSerialized]
	public bool animPlaying;

	/// <summary>
	/// Seconds one pass of the clip takes.
	/// </summary>
	public float animLength
	{
		get { return sprites.Length / frameRate; }
	}

	public bool IsPlaying()
	{
		return animPlaying;
	}
}

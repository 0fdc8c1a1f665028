/*
 * Serializable shuriken entry: animation, trail sprite, unlock flag and id.
 */
using UnityEngine;

[System.Serializable]
public struct ShurikenData
{
	public GRSpriteAnimation shurikenAnimation;
	public Sprite shurikenTail;
	public bool unlocked;
	public int id;
}

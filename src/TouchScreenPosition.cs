/*
 * Which side of the screen a touch falls on.
 */
using UnityEngine;

public enum TouchScreenPosition
{
	Left,
	Right
}

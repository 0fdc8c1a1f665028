/*
 * Bit-style directions: Horizontal 3 is Left plus Right, Vertical 20 is Up plus Down, and All is
 * 23.
 */
using UnityEngine;

public enum SwipeDirection
{
	None = 0,
	Left = 1,
	Right = 2,
	Up = 4,
	Down = 16,
	Horizontal = 3,
	Vertical = 20,
	All = 23
}

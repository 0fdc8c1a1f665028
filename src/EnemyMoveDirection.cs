/*
 * Horizontal enemy movement direction, with None when neither side applies.
 */
using UnityEngine;

public enum EnemyMoveDirection
{
	None,
	Left,
	Right
}

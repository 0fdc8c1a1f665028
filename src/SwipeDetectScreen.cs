/*
 * Which screen area swipe detection covers: all, left side or right side.
 */
using UnityEngine;

public enum SwipeDetectScreen
{
  All,
  Left,
  Right
}

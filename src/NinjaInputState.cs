/*
 * Player input states, naming which action is currently being pressed.
 */
using UnityEngine;

public enum NinjaInputState
{
    NONE,
    PRESSING_JUMP,
    PRESSING_SLIDE,
    PRESSING_ATTACK,
    PRESSING_BACKFLIP,
    PRESSED_FIRST_JUMP
}

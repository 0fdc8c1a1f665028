/*
 * Four chest kinds: empty, tutorial, and two level tiers.
 */
using UnityEngine;

public enum ChestAwardType
{
    CHEST_EMPTY,
    CHEST_TUTORIAL,
    CHEST_LEVEL_1,
    CHEST_LEVEL_2,
}

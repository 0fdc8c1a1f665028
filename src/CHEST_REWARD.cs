/*
 * Six chest reward outcomes, each named by its item and amount.
 */
using UnityEngine;

public enum CHEST_REWARD
{
    SHURIKEN_1,
    GEMS_1,
    GEMS_10,
    COINS_50,
    COINS_500,
    COINS_10,
}

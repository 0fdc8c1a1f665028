/*
 * Mission difficulty levels; VeryEasy is declared last, so its ordinal is 3.
 */
using UnityEngine;

public enum MissionDifficulty
{
    Easy,
    Medium,
    Hard,
    VeryEasy
}

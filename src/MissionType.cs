/*
 * Seven mission kinds, from Espionage through Endless and Defense.
 */
using UnityEngine;

public enum MissionType
{
    Espionage,

    Sabotage,

    Infiltration,

    Assassination,
	Wandering,
    Endless,
    Defense
}

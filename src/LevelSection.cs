/*
 * Inspector flags that tag a level section with difficulty tiers and mission types, and mark
 * whether it is an end section.
 */
using UnityEngine;

public class LevelSection : MonoBehaviour {
    public bool test = false;
    public bool veryEasy = false;
    public bool easy = false;
    public bool medium = false;
    public bool hard = false;

	public bool Espionage = false;
	public bool Sabotage = false;
	public bool Infiltration = false;
	public bool Assassination = false;
	public bool Wandering = false;

    public bool IsEndSection = false;
}

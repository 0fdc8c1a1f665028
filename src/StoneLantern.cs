/*
 * Breakable object whose break sound is set to the stone lantern sound at Start.
 */
using UnityEngine;

public class StoneLantern : BreakableObject {
    void Start()
    {
        breakSound = SoundEffects.soundList.stoneLanternBreak;
    }

}

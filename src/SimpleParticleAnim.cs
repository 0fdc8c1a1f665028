using UnityEngine;

/// <summary>
/// Small hit spark, such as a shuriken meeting rock: its clip plays once, then it returns to the pool.
/// </summary>
public class SimpleParticleAnim : AnimatedParticle
{
}

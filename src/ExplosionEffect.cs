using UnityEngine;

/// <summary>
/// Explosion played where a breakable object broke: its clip plays once, then it returns to the pool.
/// </summary>
public class ExplosionEffect : AnimatedParticle
{
}

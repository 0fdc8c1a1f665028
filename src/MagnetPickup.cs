/*
 * A falling magnet power-up that works like the coin pickup: random mass, a landing sound on
 * ground layers while on screen, and a pooled despawn. When it touches the ninja trigger layer it
 * switches on the ninja's coin magnet and plays the power-up sound instead of crediting gold.
 */
using UnityEngine;

public class MagnetPickup : MonoBehaviour {

    public GRSpriteAnimator animator;
    public GameObject animatedParticle;

    public float lowMass = 0.5f;
    public float highMasss = 3f;

    [SerializeField]
    private LayerMask m_GroundCollision;

    private SpriteRenderer m_spriteRenderer;

    void Start()
    {
        Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();
        // Any float mass between lowMass and highMasss can be picked.
        rigidBody.mass = Random.Range(lowMass, highMasss);

        m_spriteRenderer = GetComponent<SpriteRenderer>();
        animator.PlayAnim("pickup_magnet_idle", false);
    }

    /// <summary>
    /// Sets the bit for the other object's layer, for example 1 &lt;&lt; 8 = 256, and sounds only
    /// if the ground mask has that bit.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D coll)
    {
        // Collide with ground
        if ((m_GroundCollision.value & (1 << coll.gameObject.layer)) != 0)
        {
            // Skips the sound when no camera is rendering the sprite.
            if (m_spriteRenderer.isVisible)
            {
                SoundEffects.PlaySoundFX(SoundEffects.soundList.coinHitGround);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == (int)GameLayer.NinjaTrigger)
        {
            Ninja.SetCoinMagnetOn();

            // Runs before despawn because the particle is placed at this object's position.
            PlayPickupEffect();
            TrashMan.despawn(gameObject);
        }
    }

    private void PlayPickupEffect()
    {
        SoundEffects.PlaySoundFX(SoundEffects.soundList.powerupPickup);
        GameObject particleGameObject = TrashMan.spawn(animatedParticle, gameObject.transform.position, new Quaternion());
        AnimatedParticle particle = particleGameObject.GetComponent<AnimatedParticle>();
        if (particle)
        {
            particle.PlayEffect();
        }
    }
}

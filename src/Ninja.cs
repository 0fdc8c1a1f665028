/*
 * Drives the player character in a side-scrolling runner: it always runs right, reads a shared
 * input state on each physics step and switches between running, jumping, double jumping, diving,
 * sliding and damage phases. FixedUpdate is the hub. It probes for ground, debounces the jump
 * input, and either runs the damage sequence or calls Move. Move applies acceleration and turns
 * input into SetState calls, and SetState plays the animation and applies the forces for each
 * state. Static members expose one instance, its position, the win flag and the power-up timers. A
 * reset must come first, because the body stays kinematic and FixedUpdate stays idle until
 * ResetNinja's coroutine or ResetNinjaFromContinue turns them on.
 */
using UnityEngine;
using System.Collections;

public class Ninja : MonoBehaviour
{
    /// <summary>
    /// Static gates checked in Move and FireShuriken; when false, double jump, firing, ground slide
    /// or air dive is refused. Being static, they are shared by every instance and no reset in this
    /// class touches them.
    /// </summary>
    public static bool tutorialCanDoubleJump = true;
    public static bool tutorialCanFire = true;
    public static bool tutorialCanSlide = true;
    public static bool tutorialCanDive = true;

    /// <summary>
    /// SetState rewrites Falling and JumpFinish to Jumping, so those two are never stored; Standing
    /// is not set anywhere in this class.
    /// </summary>
    private enum NinjaState
    {
        NONE,
        Standing,
        Running,
        Jumping,
        DoubleJumping,
        JumpFinish,
        QuickDown,
        Sliding,
        DamagedInAir,
        DamagedLand,
        EnemyKillJump,
        Idle,
        Falling,
        DiveAttackLand
    }

    /// <summary>
    /// Minimum time in QuickDown before landing counts as a dive attack; diveTime grows by the
    /// physics step on each FixedUpdate while diving.
    /// </summary>
    private const float DIVE_TIME_MIN = 0.02f;

    private const string ANIM_RUN = "ninja_run";
    private const string ANIM_JUMP = "ninja_roll";
    private const string ANIM_ROLL = "ninja_jump";
    private const string ANIM_SLIDE = "ninja_slide";
    private const string ANIM_BACKFLIP = "ninja_backflip";
    private const string ANIM_SWORD = "ninja_sword";
    private const string ANIM_SHURIKEN = "ninja_shuriken";
    private const string ANIM_STAND = "ninja_stand";
    private const string ANIM_DAMAGE = "ninja_damage";
    private const string ANIM_DAMAGE_LAND = "ninja_damage_land";
    private const string ANIM_JUMP_FINISH = "ninja_jump_finish";
    private const string ANIM_DIVE_ATTACK = "ninja_dive_attack";
    private const string ANIM_DIVE_ATTACK_LAND = "ninja_dive_attack_land";
    private const string ANIM_SLIDE_TRAIL = "ninja_slide_trail";

    /// <summary>
    /// Radius of the ground probe circle, also reused as the upward speed limit for counting as
    /// grounded and as the camera shake amount on a dive landing.
    /// </summary>
    const float k_GroundedRadius = .01f;
    /// <summary>
    /// Seconds after which the airborne damage phase ends even without landing, once its animation
    /// has finished.
    /// </summary>
    const float MAX_DAMAGE_TIME = 3;

    [SerializeField]
    float m_MaxSpeed = 10f;
    [SerializeField]
    float m_Acceleration = 1f;
    [SerializeField]
    float m_JumpForce = 180f;
    [SerializeField]
    float m_DiveForce = 220f;
    [SerializeField]
    float m_CornerHopForce = 80f;
    [SerializeField]
    float m_minSlideSpeed = 1f;

    NinjaState m_state;

    public GameObject shurikenPrefab;
    public Transform firePoint;

    [SerializeField]
    LayerMask m_WhatIsGround;
    /// <summary>
    /// Reused buffer for the ground overlap query, so the check allocates nothing; only the first
    /// hit that is not the ninja itself is examined.
    /// </summary>
    Collider2D[] m_groundOverlapResults = new Collider2D[16];

    Transform m_GroundCheck;    // A position marking where to check if the player is grounded.
    bool m_Grounded;            // Whether or not the player is grounded.
    Transform m_GroundBackSideCheck;    // A position marking where to check the back side collision.

    Rigidbody2D m_Rigidbody2D;

    bool m_attacking;

    bool m_startDamage;
    bool m_damagePlaying;

    bool m_damageLandPlaying;
    float m_damageLandPlayingDelayTimer;

    bool m_introFall = true;

    GRSpriteAnimator m_animator;

    bool m_usedDoubleJump;
    bool triggerStopAttack;

    /// <summary>
    /// Previous and current input, used to turn a held jump into a single press.
    /// </summary>
    NinjaInputState m_lastInputState;
    NinjaInputState m_thisInputState;

    bool useSword;
    bool isUpdating;

    /// <summary>
    /// State applied at the start of the next Move, which then returns early; used for kill jumps
    /// and for resuming a run from Idle.
    /// </summary>
    NinjaState m_forceNextState = NinjaState.NONE;
    /// <summary>
    /// While true, FixedUpdate clears both the shared input and the local copy, so nothing pressed
    /// is acted on.
    /// </summary>
    bool blockInput;

    public Collider2D[] groundCheck;
    public Collider2D groundCheckPush;

    public SmokeParticleManager smokeManager;
    public MovingParticleManager diveParticleManager;

    public GameObject cameraTarget;
    /// <summary>
    /// Used by the static helpers; each Awake overwrites it, while _instance keeps the first ninja.
    /// </summary>
    static Transform thisTransform;

    public Vector2 startingPosition;

    public LevelManager m_levelManager;

    Vector2 lastPosition;
    public ShurikenMeter shurikenMeter;
    public SlideMeter slideMeter;

    /// <summary>
    /// Counts down in FixedUpdate from the attack animation's length; reaching zero requests the
    /// end of the attack.
    /// </summary>
    float stopAttackInSeconds;

    static bool m_winTriggered;

    public GRSpriteAnimator m_slideTrailAnim;

    public static bool coinMagnetOn;
    public static float coinMagnetTimer;

    public static bool heatSeekingOn;
    public static float heatSeekingTimer;

    public LayerMask coinLayer;
    public MagnetPowerUpEffect m_magnetPowerUpEffect;

    Collider2D[] coinColliders = new Collider2D[32];
    float coinMagnetForce = 15f;

    static Ninja _instance;
    public NinjaWinAnimation ninjaWinAnimation;
    public SpriteRenderer ninjaSprite;
    public AudioSource powerupLoopSound;
    /// <summary>
    /// 1 while the magnet loop sound plays, else 0; a magnet taken while one is active does not
    /// raise it, so the sound stops on the first StopPowerUpLoop.
    /// </summary>
    int powerupLoopCount;
    public AudioSource slideSoundLoop;

    /// <summary>
    /// damageTime measures how long the airborne damage phase has lasted; diveTime measures how
    /// long the current QuickDown has lasted and is reset in any other state.
    /// </summary>
    float damageTime;
    float diveTime;

    public Color shurikenPowerUpColor = Color.red;
    public Color magnetPowerUpColor = Color.blue;
    public Color startColor = Color.white;

    float colorDuration = 0.25f;

    /// <summary>
    /// Caches components and keeps the body kinematic with FixedUpdate idle, so the ninja stays in
    /// place until a reset starts it.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        thisTransform = transform;

        m_GroundCheck = transform.Find("GroundCheck");
        m_GroundBackSideCheck = transform.Find("GroundCheckBack");
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        m_animator = GetComponent<GRSpriteAnimator>();

        ninjaWinAnimation.gameObject.SetActive(false);

        isUpdating = false;
        m_Rigidbody2D.isKinematic = true;
    }

    /// <summary>
    /// Full restart: clears all action, damage and power-up flags, resets both meters, places the
    /// ninja above the top of the screen and starts DoStart, which turns on physics a frame later.
    /// SetStartPosition runs first because it supplies the starting y.
    /// </summary>
    public void ResetNinja()
    {
        SetStartPosition();

        isUpdating = false;
        m_winTriggered = false;
        m_attacking = false;
        m_startDamage = false;
        m_damagePlaying = false;
        m_damageLandPlaying = false;
        m_usedDoubleJump = false;
        triggerStopAttack = false;
        useSword = false;
        m_forceNextState = NinjaState.NONE;
        blockInput = false;
        stopAttackInSeconds = 0;

        shurikenMeter.ResetMeter();
        slideMeter.ResetMeter();
        m_Rigidbody2D.isKinematic = true;

        thisTransform.position = startingPosition;

        coinMagnetOn = false;
        coinMagnetTimer = 0;
        heatSeekingOn = false;
        heatSeekingTimer = 0;
        powerupLoopCount = 0;

        m_magnetPowerUpEffect.StopEffect();

        ninjaWinAnimation.gameObject.SetActive(false);
        ninjaSprite.enabled = true;

        SetCameraDistance();

        StartCoroutine(DoStart());
    }

    /// <summary>
    /// Restart at a given point without the intro wait. It does the same clears as ResetNinja, then
    /// turns on physics and updating at once and drops the ninja as Falling; m_introFall is left
    /// unchanged.
    /// </summary>
    public void ResetNinjaFromContinue(Vector3 position)
    {

        isUpdating = false;
        m_winTriggered = false;
        m_attacking = false;
        m_startDamage = false;
        m_damagePlaying = false;
        m_damageLandPlaying = false;
        m_usedDoubleJump = false;
        triggerStopAttack = false;
        useSword = false;
        m_forceNextState = NinjaState.NONE;
        blockInput = false;
        stopAttackInSeconds = 0;

        shurikenMeter.ResetMeter();
        slideMeter.ResetMeter();
        m_Rigidbody2D.isKinematic = true;

        thisTransform.position = position;

        coinMagnetOn = false;
        coinMagnetTimer = 0;
        heatSeekingOn = false;
        heatSeekingTimer = 0;
        powerupLoopCount = 0;

        m_magnetPowerUpEffect.StopEffect();

        ninjaWinAnimation.gameObject.SetActive(false);
        ninjaSprite.enabled = true;

        SetCameraDistance();

        m_animator.PlayAnim(ANIM_STAND, true);
        SetState(NinjaState.Idle);
        isUpdating = true;
        m_Rigidbody2D.isKinematic = false;
        SetState(NinjaState.Falling);
    }

    /// <summary>
    /// Static calls go through _instance, so a ninja must have run Awake first.
    /// </summary>
    public static void SlideSoundQuickFix()
    {
        _instance.slideSoundLoop.Stop();
    }

    public static void HideNinja()
    {
        _instance.slideSoundLoop.Stop();

        _instance.ninjaSprite.enabled = false;
    }

    /// <summary>
    /// Shows the standing pose for one frame while still kinematic, then releases physics and drops
    /// as Falling; Move ignores input and state changes until m_introFall clears 0.7 s later.
    /// </summary>
    IEnumerator DoStart()
    {
        m_introFall = true;

        CameraFollow.ForceUpdate(true);

        m_animator.PlayAnim(ANIM_STAND, true);
        SetState(NinjaState.Idle);
        yield return 0;

        isUpdating = true;

        m_Rigidbody2D.isKinematic = false;

        SetState(NinjaState.Falling);

        yield return new WaitForSeconds(0.7f);

        m_introFall = false;
    }

    /// <summary>
    /// Places the camera target ahead of the ninja by the world x distance between the screen's
    /// half-width and third-width points. Example: if those points map to x 5 and 3.3, the target
    /// sits 1.7 units in front.
    /// </summary>
    void SetCameraDistance()
    {
        Vector3 pointA = Camera.main.ScreenToWorldPoint( new Vector3(Screen.width/2, 0, 0));
        Vector3 pointB = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 3, 0, 0));

        float distanceX = pointA.x - pointB.x;
        Vector3 pos = cameraTarget.transform.position;
        pos.x = thisTransform.position.x + distanceX;

        cameraTarget.transform.position = pos;
    }

    /// <summary>
    /// Sets only the starting y, 0.14 units above the world position of the screen's top edge; x
    /// keeps its inspector value.
    /// </summary>
    public void SetStartPosition()
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
        startingPosition.y = pos.y + 0.14f;
        
    }

    /// <summary>
    /// Tints the sprite each frame: pingPongValue moves from 0 to 1 and back every 0.5 s (twice
    /// colorDuration). It blends toward each active power-up's colour, or between the two power-up
    /// colours when both are on; with neither on, both ends are startColor, so the colour stays
    /// fixed.
    /// </summary>
    void Update()
    {
        float pingPongValue = Mathf.PingPong(Time.time, colorDuration) / colorDuration;

        if (heatSeekingOn && coinMagnetOn)
        {
            ninjaSprite.color = Color.Lerp(magnetPowerUpColor, shurikenPowerUpColor, pingPongValue);
        } else if (heatSeekingOn)
        {
            ninjaSprite.color = Color.Lerp(startColor, shurikenPowerUpColor, pingPongValue);
        } else if (coinMagnetOn) {
            ninjaSprite.color = Color.Lerp(startColor, magnetPowerUpColor, pingPongValue);
        } else {
            ninjaSprite.color = Color.Lerp(startColor, startColor, pingPongValue);
        }
    }

    private void FixedUpdate()
    {
        if (!isUpdating)
            return;

        // Grounded is recomputed from scratch on every step; SetState(Jumping) also clears it
        // mid-step.
        m_Grounded = false;

        if (m_state == NinjaState.QuickDown)
        {
            diveTime += Time.deltaTime;
        }
        else
        {
            diveTime = 0;
        }

        // With a non-zero jump control setting, every dive counts as long enough from the step
        // after it starts, so each QuickDown landing becomes DiveAttackLand.
        if (DataStorage.jumpControlSetting != 0)
        {
            diveTime = 10;
        }

        int groundColCount = Physics2D.OverlapCircleNonAlloc(m_GroundCheck.position, k_GroundedRadius, m_groundOverlapResults, m_WhatIsGround);

        for (int i = 0; i < groundColCount; i++)
        {
            // Only the first collider that is not the ninja itself is judged, then the loop stops.
            // It counts as ground when the ninja is not rising faster than 0.01, or at any speed
            // on layer 19, so rising through that layer still reports grounded.
            if (m_groundOverlapResults[i].gameObject != gameObject)
            {
                if (m_Rigidbody2D.velocity.y <= k_GroundedRadius)
                {
                    m_Grounded = true;
                } 
                else if (m_groundOverlapResults[i].gameObject.layer == 19) // oneway platform
                {
                    m_Grounded = true;
                }
                
                break;
            }
        }

        m_thisInputState = NinjaInput.inputState;

        // A jump press held across steps is reported only once, and later steps see NONE.
        // m_lastInputState stays PRESSING_JUMP until a different input arrives, so releasing and
        // pressing again fires a new jump.
        if (m_lastInputState == NinjaInputState.PRESSING_JUMP && m_thisInputState == NinjaInputState.PRESSING_JUMP)
        {
            m_thisInputState = NinjaInputState.NONE;
        }
        else
        {
            m_lastInputState = m_thisInputState;
        }

        // Clearing NinjaInput.inputState as well means input sampled during the block is dropped
        // rather than acted on when the block ends.
        if (blockInput)
        {
            NinjaInput.inputState = NinjaInputState.NONE;
            m_thisInputState = NinjaInputState.NONE;
        }

        if (!NinjaInput.IsInputAttacking())
        {
            shurikenMeter.StopFiring();
        }

        // The attack flag is not cleared here; StopAttack only raises triggerStopAttack, which
        // Move handles to choose the follow-up state.
        if (m_attacking)
        {
            stopAttackInSeconds -= Time.deltaTime;
            if (stopAttackInSeconds <= 0)
            {
                StopAttack();
            }
        }

        // Damage runs in three phases. On the hit step the ninja stops attacking, loses its
        // velocity and gets an upward pop. In the airborne phase it is pushed back at full speed
        // until the animation ends and it lands or 3 s pass. Last comes a 0.3 s landing slide.
        // Move is skipped throughout, so input and m_state do not change during damage.
        if (m_startDamage)
        {
            m_attacking = false;
            m_startDamage = false;
            m_damagePlaying = true;
            SoundEffects.PlayNinjaDamaged();
            m_animator.PlayAnim(ANIM_DAMAGE, false);

            damageTime = 0;

            m_Rigidbody2D.velocity = Vector2.zero;

            m_Rigidbody2D.AddForce(new Vector2(0, m_JumpForce));
        }
        else if(m_damagePlaying)
        {
            float velocityX = -1 * m_MaxSpeed;
            m_Rigidbody2D.velocity = new Vector2(velocityX, m_Rigidbody2D.velocity.y);

            damageTime += Time.deltaTime;

            if (!m_animator.GetAnim(ANIM_DAMAGE).animPlaying)
            {
                if (m_Grounded || damageTime > MAX_DAMAGE_TIME)
                {
                    damageTime = 0;

                    // Running out of health ends the mission, except in tutorial mode, where the
                    // landing phase follows instead.
                    if (PlayerMissionData.Health <= 0 && !LevelManager.tutorialMode)
                    {
                        GameOverLost();
                    }
                    else
                    {
                        m_damagePlaying = false;
                        m_damageLandPlaying = true;
                        m_animator.PlayAnim(ANIM_DAMAGE_LAND, false);
                        m_damageLandPlayingDelayTimer = 0.3f;
                    }
                }
            }
        }
        else if(m_damageLandPlaying)
        {
            float velocityX = -1 * m_MaxSpeed;
            // Vertical speed is forced to zero while the landing animation plays.
            m_Rigidbody2D.velocity = new Vector2(velocityX, 0);

            m_damageLandPlayingDelayTimer -= Time.deltaTime;
            if (m_damageLandPlayingDelayTimer <= 0)
            {
                m_damageLandPlaying = false;
                m_animator.PlayAnim(ANIM_RUN, false);
            }
        }
        else
        {
            Move(1, m_thisInputState);

            // When the push probe touches ground but none of the foot probes do, and the ninja is
            // not rising faster than 0.1, a small upward force is added on each such step to lift
            // it.
            Collider2D groundPushCollider = Physics2D.OverlapCircle(groundCheckPush.transform.position, 0.005f, m_WhatIsGround);
            if (groundPushCollider != null)
            {
                bool canPush = true;
                for (int i = 0; i < groundCheck.Length; i++)
                {
                    Collider2D groundCollider = Physics2D.OverlapCircle(groundCheck[i].transform.position, 0.005f, m_WhatIsGround);

                    if (groundCollider != null)
                    {
                        canPush = false;
                        break;
                    }
                }

                if (canPush)
                {
                    if (m_Rigidbody2D.velocity.y <= 0.1f)
                    {
                        m_Rigidbody2D.AddForce(new Vector2(0, m_CornerHopForce));
                    }
                }
            }
        }

        // running but not moving
        if (m_Grounded && m_attacking == false && m_state == NinjaState.Running)
        {
            if (Mathf.Abs(lastPosition.x - thisTransform.position.x) < 0.0001f)
            {
                SetState(NinjaState.Idle);
            }
        }

        if (m_state == NinjaState.Idle)
        {
            if (Mathf.Abs(lastPosition.x - thisTransform.position.x) > 0.0001f)
            {
                // Running is also queued, so the next Move reapplies it and returns early,
                // skipping that step's jump, slide and attack checks.
                m_forceNextState = NinjaState.Running;
                SetState(NinjaState.Running);
            }
        }

        // Stored after both checks so that they compare against the previous step.
        lastPosition = thisTransform.position;


        if (coinMagnetOn)
        {
            // Only the entries this step found are pulled.
            int coinCount = Physics2D.OverlapCircleNonAlloc(m_Rigidbody2D.position, 100f, coinColliders, coinLayer.value);
           
            for (int i = 0; i < coinCount; i++)
            {
                if (coinColliders[i] != null)
                {
                    Rigidbody2D coinBody = coinColliders[i].gameObject.GetComponent<Rigidbody2D>();

                    if (coinBody == null)
                        continue;

                    // Pulls toward the ninja with the vertical part doubled; for example,
                    // direction (0.6, 0.8) becomes (0.6, 1.6), giving a force of (9, 24) at
                    // strength 15.
                    Vector2 vec = (m_Rigidbody2D.position - coinBody.position).normalized;
                    vec.y *= 2;
 
                    coinBody.AddForce(vec * coinMagnetForce);
                }
            }

            // The timer runs down only while the magnet is on; SetCoinMagnetOn overwrites it
            // rather than adding to it.
            coinMagnetTimer -= Time.deltaTime;

            if (coinMagnetTimer <= 0)
            {
                m_magnetPowerUpEffect.StopEffect();
                StopPowerUpLoop(false);
                coinMagnetOn = false;
            }
        }

        if (heatSeekingOn)
        {
            heatSeekingTimer -= Time.deltaTime;

            if (heatSeekingTimer <= 0)
            {
                // The end of the seeker power-up restores normal music; the magnet loop sound is
                // not touched here.
                MusicManager.PlayInGameMusic();
                heatSeekingOn = false;
            }
        }
    }

    /// <summary>
    /// Runs on each step outside damage, in a fixed order: finish a dive landing, detect landing,
    /// end or tidy a slide, detect a fall, finish an attack, accelerate, apply a queued state, then
    /// handle air and ground actions. Later steps see the states set by earlier ones, so reordering
    /// changes behaviour; FixedUpdate always passes move = 1.
    /// </summary>
    public void Move(float move, NinjaInputState inputState)
    {
        if (m_introFall)
        {
            return;
        }

        if (m_state == NinjaState.DiveAttackLand)
        {
            if (!m_animator.GetAnim(ANIM_DIVE_ATTACK_LAND).IsPlaying())
            {
                SetState(NinjaState.Running);
            }
        }

        // Landing ends any jump-family state and refunds the double jump. A dive shorter than
        // DIVE_TIME_MIN lands as a plain run: 0.01 s gives Running, while 0.02 s or more gives a
        // camera shake and DiveAttackLand.
        if (m_Grounded && IsJumping())
        {
            m_usedDoubleJump = false;
            SoundEffects.PlayJumpLand();

            if (m_state == NinjaState.QuickDown && m_state != NinjaState.DiveAttackLand)
            {
                if (diveTime < DIVE_TIME_MIN)
                {
                    SetState(NinjaState.Running);
                }
                else
                {
                    CameraShake.Shake(new Vector2(k_GroundedRadius, k_GroundedRadius), 0.1f, false);
                    SetState(NinjaState.DiveAttackLand);
                }
            }
            else
            {
                SetState(NinjaState.Running);
            }
        }

        // not sliding anymore or force stop
        if (IsSliding())
        {
            // Uses the raw shared input, so the slide lasts only while the slide input is held and
            // the meter allows it.
            if (NinjaInput.inputState != NinjaInputState.PRESSING_SLIDE || !slideMeter.CanSlide())
            {
                slideSoundLoop.Stop();
                slideMeter.StopSlide();
                SetState(NinjaState.Running);
            }
        }

        // Covers leaving Sliding through any other state change, so the meter and the loop sound
        // do not keep running.
        if(!IsSliding())
        {
            if(slideMeter.IsSliding())
            {
                slideSoundLoop.Stop();
                slideMeter.StopSlide();
            }
        }

        // failed to jump / fall
        if (!m_Grounded && !IsJumping())
        {
            // Falling is set only if the back probe also finds no ground.
            Collider2D backCollider = Physics2D.OverlapCircle(m_GroundBackSideCheck.position, 0.005f, m_WhatIsGround);
            if (backCollider == null)
                SetState(NinjaState.Falling);
        }

        // After an attack on the ground the ninja resumes running; in the air it shows the
        // jump-finish pose and stays in the Jumping state.
        if (m_attacking && triggerStopAttack)
        {
            triggerStopAttack = false;

            m_attacking = false;

            if (m_Grounded)
            {
                SetState(NinjaState.Running);
            }
            else
            {
                SetState(NinjaState.JumpFinish);
            }
        }

        // Speed is clamped to 0..goalSpeed, so it never goes negative here and any excess, such as
        // from the slide push, is cut to the cap in one step. Example: 9.99 + 1 × 0.02 = 10.01 is
        // clamped to 10. IsMoving is true for every state this class sets.
        if (IsMoving())
        {
            float goalSpeed = move * m_MaxSpeed;
            float nextVelX = Mathf.Clamp(m_Rigidbody2D.velocity.x + (m_Acceleration * Time.fixedDeltaTime), 0, goalSpeed);
            
            m_Rigidbody2D.velocity = new Vector2(nextVelX, m_Rigidbody2D.velocity.y);
        }

        // Returns so that the queued state, such as a kill jump, is not overridden by input in the
        // same step.
        if (m_forceNextState != NinjaState.NONE)
        {
            SetState(m_forceNextState);
            m_forceNextState = NinjaState.NONE;
            return;
        }

        // Air actions: an attack, a dive on held slide input, and one double jump on a fresh jump
        // press per airtime.
        if (m_Grounded == false && IsJumping())
        {
            if (m_attacking == false && NinjaInput.IsInputAttacking())
            {
                if (useSword)
                {
                    m_attacking = true;
                    m_animator.PlayAnim(ANIM_SWORD, false);
                    stopAttackInSeconds = m_animator.GetAnim(ANIM_SWORD).animLength;
                }
                else
                {
                    if (FireShuriken())
                    {
                        m_attacking = true;
                    }
                }
            }

            if (tutorialCanDive && m_state != NinjaState.QuickDown && NinjaInput.inputState == NinjaInputState.PRESSING_SLIDE)
            {
                SetState(NinjaState.QuickDown);

                // SetState has just set diveTime to 0, so this always holds: every dive resets the
                // double jump, which can still be used after diving.
                if (diveTime < DIVE_TIME_MIN)
                {
                    m_usedDoubleJump = false;
                }
            }

            // Uses the debounced input parameter, so holding jump after take-off does not spend
            // the double jump.
            if (tutorialCanDoubleJump && !m_usedDoubleJump && m_state != NinjaState.DoubleJumping && inputState == NinjaInputState.PRESSING_JUMP)
            {
                m_usedDoubleJump = true;
                SetState(NinjaState.DoubleJumping);
            }
        }

        // Ground actions: jumping uses the debounced input, and sliding needs more than
        // m_minSlideSpeed of forward speed and a meter that accepts StartSlide.
        if (!IsJumping() && !IsSliding())
        {
            if (inputState == NinjaInputState.PRESSING_JUMP)
            {
                SetState(NinjaState.Jumping);
            }
            
            if (NinjaInput.inputState == NinjaInputState.PRESSING_SLIDE && tutorialCanSlide)
            {
                if (m_Rigidbody2D.velocity.x > m_minSlideSpeed && slideMeter.StartSlide())
                {
                    SetState(NinjaState.Sliding);
                    slideSoundLoop.Play();
                }
            }

            if (m_attacking == false && NinjaInput.IsInputAttacking())
            {
                if (useSword)
                {
                    m_attacking = true;
                    m_animator.PlayAnim(ANIM_SWORD, false);
                    stopAttackInSeconds = m_animator.GetAnim(ANIM_SWORD).animLength;
                }
                else
                {
                    if (FireShuriken())
                    {
                        m_attacking = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Zeroes vertical velocity before pushing up, so jump height does not depend on falling speed.
    /// Every caller passes forward = true, which keeps x velocity and pushes up with the full
    /// force; false would halve the force and reverse x velocity.
    /// </summary>
    void AddJumpForce(bool forward, float force)
    {
        float jumpForwardForce = 0;
        float jumpUpForce = forward ? force : force * 0.5f;

        Vector3 newVec = m_Rigidbody2D.velocity;
        newVec.y = 0;
        newVec.x = forward ? newVec.x : -newVec.x * 1;
        m_Rigidbody2D.velocity = newVec;

        m_Rigidbody2D.AddForce(new Vector2(jumpForwardForce, jumpUpForce));
    }

    /// <summary>
    /// Deferred: the attack's state change happens in the next Move.
    /// </summary>
    void StopAttack()
    {
        if (m_attacking)
        {
            triggerStopAttack = true;
        }
    }

    /// <summary>
    /// Returns true only when the meter fires and firing is allowed; the meter is asked first
    /// either way. On success the attack lasts as long as the throw animation, and the seeker flag
    /// is passed to the spawned star and its sound.
    /// </summary>
    bool FireShuriken()
    {
        bool fired = shurikenMeter.Fire();

        if (!tutorialCanFire)
        {
            fired = false;
        }

        if (fired)
        {
            m_animator.PlayAnim(ANIM_SHURIKEN, false);
            stopAttackInSeconds = m_animator.GetAnim(ANIM_SHURIKEN).animLength;

            GameObject shuriken = TrashMan.spawn(shurikenPrefab, firePoint.position, new Quaternion());

            Shuriken shurikenScript = shuriken.GetComponent<Shuriken>();
            shurikenScript.Fire(heatSeekingOn);

            SoundEffects.PlayStarThrow(heatSeekingOn);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Stores the state, then plays its animation and applies its one-off force or sound. Falling
    /// and JumpFinish are only entry poses and store Jumping, so landing detection treats them as
    /// jumps. Calling it again with the same state replays the effects.
    /// </summary>
    void SetState(NinjaState state)
    {
        m_state = state;

        switch (m_state)
        {
            case NinjaState.Running:
                m_animator.PlayAnim(ANIM_RUN, false);
                smokeManager.PlaySmoke(5); 
                break;
            case NinjaState.Jumping:
                // Cleared so that later checks in this step do not treat the take-off as a
                // landing.
                m_Grounded = false;

                SoundEffects.PlayJump();

                m_animator.PlayAnim(ANIM_JUMP, false);
                AddJumpForce(true, m_JumpForce);

                break;
            case NinjaState.Falling:
                m_animator.PlayAnim(ANIM_JUMP_FINISH, false);
                m_state = NinjaState.Jumping;
                break;
            case NinjaState.DoubleJumping:
                SoundEffects.PlayJump();
                AddJumpForce(true, m_JumpForce * 0.75f);
                m_animator.PlayAnim(ANIM_ROLL, false);
                break;
            case NinjaState.JumpFinish:
                m_animator.PlayAnim(ANIM_JUMP_FINISH, false);
                m_state = NinjaState.Jumping;
                break;
            case NinjaState.QuickDown:
                m_animator.PlayAnim(ANIM_DIVE_ATTACK, false);
                // The dive restarts its timer, cancels vertical speed and applies a downward
                // force.
                diveTime = 0;
                SoundEffects.PlaySoundFX( SoundEffects.soundList.ninjaDive);
                Vector3 newVec = m_Rigidbody2D.velocity;
                newVec.y = 0;
                m_Rigidbody2D.velocity = newVec;
                m_Rigidbody2D.AddForce( new Vector2( 0, -m_DiveForce));
                break;
            case NinjaState.Sliding:
                // A forward shove at the start of a slide; Move's speed clamp cuts any surplus
                // above m_MaxSpeed on the next step.
                m_Rigidbody2D.AddForce( new Vector2( 500, 0));
                SoundEffects.PlaySoundFX(SoundEffects.soundList.ninjaSlideStart);
                m_animator.PlayAnim(ANIM_SLIDE, false);
                m_slideTrailAnim.PlayAnim(ANIM_SLIDE_TRAIL, false);
                break;
            case NinjaState.EnemyKillJump:
                // Bounce after a kill: refunds the double jump and ignores input for 0.15 s.
                m_Grounded = false;
                m_usedDoubleJump = false;
                AddJumpForce(true, m_JumpForce);
                m_animator.PlayAnim(ANIM_ROLL, false);
                StartCoroutine(BlockInput(0.15f));
                break;
            case NinjaState.DiveAttackLand:
                diveParticleManager.PlayEffect(16);
                m_animator.PlayAnim(ANIM_DIVE_ATTACK_LAND, false);
                break;
            case NinjaState.Idle:
                m_animator.PlayAnim(ANIM_STAND, false);
                break;
        }
    }

    IEnumerator BlockInput(float t)
    {
        blockInput = true;
        yield return new WaitForSeconds(t);
        blockInput = false;
    }

    public bool IsMoving() 
    { 
        if (m_state == NinjaState.Standing) { 
            return false; 
        } 
        
        return true;
    }
    
    public bool IsJumping() 
    {
        if (m_state == NinjaState.Jumping || m_state == NinjaState.DoubleJumping || m_state == NinjaState.QuickDown || m_state == NinjaState.EnemyKillJump) { 
            return true; 
        } 
        
        return false;
    }

    public bool IsAttacking() 
    {
        if (m_attacking == true) { 
            return true; 
        } 
        
        return false;
    }

    public bool IsSliding() 
    {
        // Also true while the slide animation is current, whatever the stored state.
        if (m_state == NinjaState.Sliding || m_animator.IsCurrentAnim(ANIM_SLIDE)) { 
            return true; 
        } 
        
        return false;
    }

    public bool IsDiveAttack()
    {
        // Strictly above DIVE_TIME_MIN, whereas landing tests below it, so at exactly
        // DIVE_TIME_MIN the landing is a dive landing but this returns false.
        if (m_state == NinjaState.QuickDown && diveTime > DIVE_TIME_MIN)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// An instant kill ends the mission at once. Any other hit sets m_startDamage, which is handled
    /// on the next FixedUpdate; further hits before then are ignored and not reported.
    /// </summary>
    public void Damage(bool instantKill = false)
    {
        if (instantKill)
        {
            PlayerMissionData.PlayerDamaged(instantKill);
            GameOverLost();
        }
        else if (!m_startDamage)
        {
            m_startDamage = true;
            PlayerMissionData.PlayerDamaged(instantKill);
        }
    }

    /// <summary>
    /// Only raises horizontal speed to the cap; it never slows the ninja.
    /// </summary>
    public void SetMinSpeed()
    {
        if (m_Rigidbody2D.velocity.x < m_MaxSpeed)
        {
            m_Rigidbody2D.velocity = new Vector2(m_MaxSpeed, m_Rigidbody2D.velocity.y);
        }
    }

    public void KillJump()
    {
        // Queued rather than applied, so the bounce happens inside the next Move.
        m_forceNextState = NinjaState.EnemyKillJump;
    }

    public bool DownwardVelocity()
    {
        if (m_Rigidbody2D.velocity.y < 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// World x times 10, truncated, and 0 left of the origin; for example, x = 12.37 gives 123.
    /// </summary>
    public static int Distance()
    {
        return (int)(thisTransform.position.x < 0 ? 0 : thisTransform.position.x * 10);
    }

    public static bool DidWin()
    {
        return m_winTriggered;
    }

    private void GameOverLost()
    {
        // Forces the power-up sound off and restores normal music before ending the mission as
        // lost.
        StopPowerUpLoop(true);
        m_levelManager.EndMission(false);
    }

    /// <summary>
    /// Only sets the flag read by DidWin; the win animation is started separately by
    /// PlayWinAnimation.
    /// </summary>
    public void TriggerWinFlag()
    {
        StopPowerUpLoop(true);
        m_winTriggered = true;
    }

    public static void PlayWinAnimation()
    {
        // Stops FixedUpdate and swaps the sprite for the win animation object.
        _instance.isUpdating = false;

        _instance.m_Rigidbody2D.velocity = Vector3.zero;
        _instance.ninjaSprite.enabled = false;
        _instance.ninjaWinAnimation.gameObject.SetActive(true);

        _instance.ninjaWinAnimation.PlayWinAnim();
    }

    public void FreezeNinja()
    {
        gameObject.SetActive(false);
    }

    public static void SetCoinMagnetOn()
    {
        coinMagnetOn = true;
        _instance.m_magnetPowerUpEffect.PlayEffect();

        // Duration is the default plus the level times the per-level bonus, for example 10 + 2 × 5
        // = 20 s; a second pickup restarts the timer at that value.
        coinMagnetTimer = PlayerStats.PickupMagnetUpgradableItem().defaultSeconds + (PlayerStats.PickupMagnetLevel * PlayerStats.PickupMagnetUpgradableItem().multiplierSeconds);

        _instance.PlayPowerUpLoop(true);
    }

    public static void SetSeekersOn()
    {
        heatSeekingOn = true;
        heatSeekingTimer = PlayerStats.PickupSeekerUpgradableItem().defaultSeconds + (PlayerStats.PickupSeekerLevel * PlayerStats.PickupSeekerUpgradableItem().multiplierSeconds);

        _instance.PlayPowerUpLoop(false);
    }

    /// <summary>
    /// The magnet starts the loop sound only if it is not already playing; the seeker switches to
    /// fast music instead.
    /// </summary>
    void PlayPowerUpLoop(bool magnet)
    {
        if (magnet)
        {
            if (powerupLoopCount == 0)
            {
                powerupLoopSound.Play();
                powerupLoopCount++;
            }
        } else
        {
            MusicManager.PlayFastInGameMusic();
        }
    }

    /// <summary>
    /// now = true resets the count and always restores normal music; otherwise music is restored
    /// only when no seeker is active, so fast music keeps going.
    /// </summary>
    void StopPowerUpLoop(bool now)
    {
        powerupLoopCount--;

        if (now)
        {
            powerupLoopCount = 0;
        }

        if (powerupLoopCount <= 0)
        {
            powerupLoopCount = 0;
            powerupLoopSound.Stop();

            if (now || !heatSeekingOn)
            {
                MusicManager.PlayInGameMusic();
            }
        }
    }

    public static Vector3 NinjaPosition()
    {
        return thisTransform.position;
    }
}

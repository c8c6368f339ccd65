/*
 * Moves a side-scrolling player each frame. Update reads arrow keys and the on-screen button
 * flags, applies gravity and damped horizontal speed, and moves the body through the Prime31
 * CharacterController2D. It then makes the camera follow to the right and stops the player from
 * going back past its left edge. Line casts below and above the body find stomps on enemies and
 * head hits on blocks, while OnTriggerEnter2D handles tagged item and enemy contacts. The static
 * GameContex flags isSupperMario, isShooting and isShield set the jump height and pick which
 * decoded animation name is played. Button callbacks set flags that Update reads, or change
 * velocity directly; coroutines clear cooldowns, and death or a PlayerTrigger_Cong call hands the
 * body to a Rigidbody2D.
 */
using System.Collections;
using UnityEngine;
using Prime31;
using PriraDor;

public class PlayerController : MonoBehaviour
{
    [HideInInspector]
    float normalizedHorizontalSpeed;
    /// <summary>
    /// Units per second squared. The code uses -gravity as a positive magnitude in each jump
    /// formula, so this value has to stay negative or Mathf.Sqrt gets a negative argument.
    /// </summary>
    public float gravity = -25f;
    /// <summary>
    /// Scaled by normalizedHorizontalSpeed, which is ±0.66, so the target speed is 0.66 * 6 = 3.96
    /// units per second.
    /// </summary>
    public float runSpeed = 6.0f;
    /// <summary>
    /// Lerp rates used by Update: the ground value applies while grounded and the air value
    /// otherwise. A higher rate reaches the target speed faster.
    /// </summary>
    public float groundDamping = 2f;
    public float inAirDamping = 5f;
    /// <summary>
    /// Set to 2.0 in the small state and 1.2 in the isSupperMario state. It feeds every jump and
    /// bounce formula that uses jumpHeight.
    /// </summary>
    public float jumpHeight = 2.0f;
    /// <summary>
    /// Found in Awake and destroyed when the player dies or enters a MatCong object. After that,
    /// Update must not reach it, which the playerDie and isTriggerMatCong guards ensure.
    /// </summary>
    public CharacterController2D _controller;
    tk2dSpriteAnimator _animator;
    RaycastHit2D _lastControllerColliderHit;
    /// <summary>
    /// Carried between frames. After each move it is replaced with the controller's resulting
    /// velocity, so collisions that stopped the body are reflected next frame.
    /// </summary>
    public Vector3 _velocity;
    /// <summary>
    /// Smallest local x the player may have. It is recomputed each time the camera moves right, so
    /// the player cannot walk back past the left screen edge.
    /// </summary>
    float postLeftCamera_Cache;
    /// <summary>
    /// Local y below which Update marks the player dead. It is computed once in Awake from the
    /// camera's position.
    /// </summary>
    float postPlayer_DieY;
    /// <summary>
    /// While true, enemy contacts cause no damage. It is set when the player shrinks and cleared by
    /// Finish_BaoVe one second later.
    /// </summary>
    bool baovePlayer;
    public bool playerDie;
    public GameObject bullet_Obj;
    float yLineCastChange;
    /// <summary>
    /// True while the shoot button is held. Each Update frame it overrides the movement animation
    /// with the shooting one.
    /// </summary>
    bool isShoot;
    /// <summary>
    /// Cooldown gate for bullets. It is cleared on each shot and set again by ReadyShootAgain after
    /// 0.268 s.
    /// </summary>
    bool readyShootAgain = true;
    /// <summary>
    /// Marks that the boosted second jump has been used during the current hold of the jump button.
    /// Btn_PlayerJumptUp resets it.
    /// </summary>
    bool isPlayerJumpX2;
    /// <summary>
    /// Allows the hold-to-boost jump in Btn_PlayerJumpPress. It is set by a grounded jump press and
    /// cleared by release, by the boost itself or by a head hit.
    /// </summary>
    public bool isOkPressX2;
    /// <summary>
    /// Counts onPressed callbacks during one hold of the jump button. Only the value 12 triggers
    /// the hold boost, so that boost fires at most once per hold.
    /// </summary>
    int timePressJump;
    public GameObject matCongTrigger;
    /// <summary>
    /// Once set by a PlayerTrigger_Cong method, Update returns at its first line, so input, physics
    /// and casts all stop for the rest of the scene.
    /// </summary>
    bool isTriggerMatCong;
    public GameObject shieldObj;
    /// <summary>
    /// Opens a short window after a grounded jump press. A second press inside it gives the
    /// double-tap boost in Btn_PlayerJumpDown.
    /// </summary>
    bool jumpX2ClickDup;

    /// <summary>
    /// Reads MainScene.Instance, so that singleton must already be assigned when this Awake runs.
    /// </summary>
    void Awake()
    {
        // Puts the death line half a unit below the combined local y of the camera and its
        // left-edge marker.
        postPlayer_DieY = MainScene.Instance.postLeftCamera.localPosition.y +
                          MainScene.Instance.cameraObj.localPosition.y - 0.5f;
        _animator = GetComponent<tk2dSpriteAnimator>();
        _controller = GetComponent<CharacterController2D>();
        // Subscribes to the controller's own collision and trigger events. These handlers are
        // separate from Unity's OnTriggerEnter2D message below, which does the actual item and
        // enemy handling.
        _controller.onControllerCollidedEvent += onControllerCollider;
        _controller.onTriggerEnterEvent += onTriggerEnterEvent;
        _controller.onTriggerExitEvent += onTriggerExitEvent;
    }

    void Start()
    {
        // Initial left bound: marker x plus camera x plus 0.198. Update later recomputes it with a
        // 0.1 offset whenever the camera moves.
        postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x +
                               MainScene.Instance.cameraObj.localPosition.x + 0.198f;
        // Each button reports down, up and, for jump, repeated pressed events. The down and up
        // handlers mostly toggle flags on MainScene.Instance that Update polls.
        MainScene.Instance.btn_PlayerLeft.onDown.AddListener(Btn_PlayerLeftDown);
        MainScene.Instance.btn_PlayerRight.onDown.AddListener(Btn_PlayerRightDown);
        MainScene.Instance.btn_PlayerJump.onDown.AddListener(Btn_PlayerJumpDown);
        MainScene.Instance.btn_PlayerDown.onDown.AddListener(Btn_PlayerDownDown);
        MainScene.Instance.btn_PlayerShoot.onDown.AddListener(Btn_PlayerShootDown);
        MainScene.Instance.btn_PlayerLeft.onUp.AddListener(Btn_PlayerLeftUp);
        MainScene.Instance.btn_PlayerRight.onUp.AddListener(Btn_PlayerRightUp);
        MainScene.Instance.btn_PlayerJump.onUp.AddListener(Btn_PlayerJumptUp);
        MainScene.Instance.btn_PlayerJump.onPressed.AddListener(Btn_PlayerJumpPress);
        MainScene.Instance.btn_PlayerDown.onUp.AddListener(Btn_PlayerDownUp);
        MainScene.Instance.btn_PlayerShoot.onUp.AddListener(Btn_PlayerShootUp);
    }

    void onControllerCollider(RaycastHit2D hit)
    {
        if (hit.normal.y == 1f)
        {
            return;
        }
    }

    void onTriggerEnterEvent(Collider2D col)
    {
    }

    void onTriggerExitEvent(Collider2D col)
    {
    }

    /// <summary>
    /// Branches on the collider's tag compared against decoded strings. Each item branch gives 1000
    /// points at the item's position, destroys the item and attaches a new effectAnItem instance to
    /// the player at local zero.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == EncryptManager.getInstance().decode("B1UhGDgcJlorMwc="))
        {
            SoundManager.ToSupper();
            GameContex.isSupperMario = true;
            // Raises the player by 0.06 when switching to the larger state, presumably so the
            // bigger collider does not start inside the ground.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.06f, 0f);
            MainScene.Instance.InstanceTextScore(1000, col.transform.position);
            _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFkc5NxgRO2smMgUE"));
            // The isSupperMario state jumps lower. For example, sqrt(1.8 * 1.2 * 25) is about
            // 7.35, compared with about 9.49 at height 2.0.
            jumpHeight = 1.2f;
            Destroy(col.gameObject);
            GameObject effectAn =
                (GameObject) Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
            Transform tranEffect = effectAn.transform;
            tranEffect.parent = transform;
            tranEffect.localPosition = Vector3.zero;
        }
        else if (col.tag == EncryptManager.getInstance().decode("AVst"))
        {
            // A second item of this kind while already in the isSupperMario state grants shooting.
            // Otherwise it acts like the first item, but raises the player by 0.05.
            if (GameContex.isSupperMario)
            {
                SoundManager.Trigger_Item();
                GameContex.isShooting = true;
                MainScene.Instance.InstanceTextScore(1000, col.transform.position);
                _animator.Play(EncryptManager.getInstance().decode("K0EgKw0AFl45Khg="));
            }
            else
            {
                SoundManager.ToSupper();
                GameContex.isSupperMario = true;
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.05f, 0f);
                MainScene.Instance.InstanceTextScore(1000, col.transform.position);
                _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFkc5NxgRO2smMgUE"));
                jumpHeight = 1.2f;
            }

            Destroy(col.gameObject);
            GameObject effectAn =
                (GameObject) Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
            Transform tranEffect = effectAn.transform;
            tranEffect.parent = transform;
            tranEffect.localPosition = Vector3.zero;
        }
        else if (col.tag == EncryptManager.getInstance().decode("GlUj"))
        {
            SoundManager.Trigger_Item();
            // Shield state. Starts a coroutine named by a decoded string. While isShield is set,
            // enemy contacts kill the enemy instead of hurting the player.
            GameContex.isShield = true;
            MainScene.Instance.InstanceTextScore(1000, col.transform.position);
            _animator.Play(EncryptManager.getInstance().decode("OkAtNTcePFk8"));
            Destroy(col.gameObject);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.05f, 0f);
            StartCoroutine(EncryptManager.getInstance().decode("G1EhKB4RGlwlIgQQGkAtNQ=="));
            GameObject effectAn =
                (GameObject) Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
            Transform tranEffect = effectAn.transform;
            tranEffect.parent = transform;
            tranEffect.localPosition = Vector3.zero;
        }
        else if (col.tag == EncryptManager.getInstance().decode("Cls4BAc="))
        {
            SoundManager.KeoCo();
            // Looks up the scene object by a decoded prefix plus the current level number, so such
            // an object must exist for every level or GetComponent fails on null.
            GameObject coObj = GameObject.Find(EncryptManager.getInstance().decode("BVUPKCQRP1Eg") + GameContex.curLevel);
            coObj.GetComponent<CotCoControler>().LaCo_MoveDown();
            StartCoroutine(EncryptManager.getInstance().decode("GVgtPg0GHl0i"));
            GameContex.nextLevel = GameContex.curLevel + 1;
        }
        else if (col.tag == EncryptManager.getInstance().decode("AVstBgYgIV04") ||
                 col.tag == EncryptManager.getInstance().decode("C0EgKw0ADFopKhE="))
        {
            // Either of two enemy tags. The temporary protection from baovePlayer suppresses both
            // outcomes.
            if (!baovePlayer)
            {
                if (GameContex.isShield)
                {
                    col.gameObject.GetComponent<EnemyHoaController>().EnemyHoa_Die();
                }
                else
                {
                    // Any hit removes shooting. A player in the isSupperMario state shrinks and
                    // gets one second of protection; a small player dies.
                    GameContex.isShooting = false;
                    if (GameContex.isSupperMario)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFlklKQErIFAgIg=="));
                        GameContex.isSupperMario = false;
                        transform.localPosition =
                            new Vector3(transform.localPosition.x, transform.localPosition.y + 0.05f, 0f);
                        SoundManager.ToSmall();
                        jumpHeight = 2.0f;
                        baovePlayer = true;
                        shieldObj.SetActive(true);
                        StartCoroutine(EncryptManager.getInstance().decode("D10iLhscFnYtKD4R"));
                    }
                    else
                    {
                        // Death hand-off: disables the box collider, sorts the sprite in front,
                        // and destroys the character controller. It then makes the Rigidbody2D
                        // dynamic so a push and spin throw the body off screen under normal
                        // physics.
                        GetComponent<BoxCollider2D>().enabled = false;
                        GetComponent<tk2dSprite>().SortingOrder = 5;
                        playerDie = true;
                        Destroy(_controller);
                        GetComponent<Rigidbody2D>().isKinematic = false;
                        GetComponent<Rigidbody2D>().gravityScale = 1.0f;
                        GetComponent<Rigidbody2D>().AddForce(new Vector2(5.0f,6.0f));
                        GetComponent<Rigidbody2D>().velocity = new Vector2(1.0f,	3.0f);
                        GetComponent<Rigidbody2D>().AddTorque(-26);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ends the post-hit protection window one second after it starts.
    /// </summary>
    IEnumerator Finish_BaoVe()
    {
        yield return new WaitForSeconds(1f);
        shieldObj.SetActive(false);
        baovePlayer = false;
    }

    /// <summary>
    /// Per-frame step. Its order is: ground reset, horizontal input and animation, jump, velocity
    /// integration, move, camera and bounds, then enemy and head casts on the new position.
    /// </summary>
    void Update()
    {
        if (isTriggerMatCong)
        {
            return;
        }

        if (!playerDie)
        {
            if (_controller.isGrounded)
            {
                // Zeroing vertical speed on the ground stops gravity from building up while
                // standing, so walking off a ledge starts falling from zero.
                _velocity.y = 0f;
            }

            // The keyboard and on-screen flags are checked together. Right takes priority when
            // both directions are active.
            if (Input.GetKey(KeyCode.RightArrow) || MainScene.Instance.isPlayerRight)
            {
                normalizedHorizontalSpeed = 0.66f;
                // Facing is stored in the sign of localScale.x: positive faces right and negative
                // faces left. Shooting and stomping read this sign.
                if (transform.localScale.x < 0f)
                {
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y,
                        transform.localScale.z);
                }

                if (_controller.isGrounded)
                {
                    // Animation priority is shield, then shooting, then isSupperMario, then the
                    // default small state. Every movement branch below repeats this order.
                    if (GameContex.isShield)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OkAtNTcGPFo="));
                    }
                    else if (GameContex.isShooting)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("K0EgKw0AFkY5KQ=="));
                    }
                    else if (GameContex.isSupperMario)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFkc5NxgRO2s+MgY="));
                    }
                    else
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFlklKQErO0Ei"));
                    }
                }
            }
            else if (Input.GetKey(KeyCode.LeftArrow) || MainScene.Instance.isPlayerLeft)
            {
                normalizedHorizontalSpeed = -0.66f;
                if (transform.localScale.x > 0f)
                {
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y,
                        transform.localScale.z);
                }

                if (_controller.isGrounded)
                {
                    if (GameContex.isShield)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OkAtNTcGPFo="));
                    }
                    else if (GameContex.isShooting)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("K0EgKw0AFkY5KQ=="));
                    }
                    else if (GameContex.isSupperMario)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFkc5NxgRO2s+MgY="));
                    }
                    else
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFlklKQErO0Ei"));
                    }
                }
            }
            else
            {
                normalizedHorizontalSpeed = 0f;
                if (_controller.isGrounded)
                {
                    // Stops horizontal drift at once when standing on the ground with no input. In
                    // the air, the Lerp below slows the player gradually instead.
                    _velocity.x = 0f;
                    if (GameContex.isShield)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OkAtNTcdLVgp"));
                    }
                    else if (GameContex.isShooting)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("K0EgKw0AFl0oKw0="));
                    }
                    else if (GameContex.isSupperMario)
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFkc5NxgRO2slIwQR"));
                    }
                    else
                    {
                        _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFlklKQErIFAgIg=="));
                    }
                }
            }

            // Runs after the movement animations so that it wins for this frame.
            if (isShoot)
            {
                _animator.Play(EncryptManager.getInstance().decode("K0EgKw0AFkckKAcA"));
            }

            // Because && binds tighter than ||, this reads as grounded and either a fresh Up key
            // press or the jump button flag.
            if (_controller.isGrounded && Input.GetKeyDown(KeyCode.UpArrow) || _controller.isGrounded &&
                MainScene.Instance.isPlayerJump)
            {
                // Launch speed is sqrt(1.8 * jumpHeight * 25). For jumpHeight 2.0 that is
                // sqrt(90), about 9.49 units per second.
                _velocity.y = Mathf.Sqrt(1.8f * jumpHeight * -gravity);
                if (GameContex.isShield)
                {
                    _animator.Play(EncryptManager.getInstance().decode("OkAtNTcePFk8"));
                }
                else if (GameContex.isShooting)
                {
                    _animator.Play(EncryptManager.getInstance().decode("K0EgKw0AFl45Khg="));
                }
                else if (GameContex.isSupperMario)
                {
                    _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFkc5NxgRO2smMgUE"));
                }
                else
                {
                    _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFlklKQErI0EhNw=="));
                }

                // Consumes the button flag so one press gives one jump. Without this, holding the
                // button would relaunch the player on every landing.
                MainScene.Instance.isPlayerJump = false;
            }

            float smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping;
            // Exponential approach to the target speed. At 60 fps on the ground the step factor is
            // 0.0167 * 2 ≈ 0.033, so each frame closes about 3.3 % of the gap.
            _velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed,
                Time.deltaTime * smoothedMovementFactor);
            // Effective gravity is 80 % of the field value: -25 * 0.8 = -20 units per second
            // squared.
            _velocity.y += gravity * 0.8f * Time.deltaTime;
            if (_controller.isGrounded && Input.GetKey(KeyCode.DownArrow))
            {
                // Pressing down while grounded triples the small downward speed. It also tells the
                // controller to skip one-way platforms this frame, so the player drops through
                // them.
                _velocity.y *= 3f;
                _controller.ignoreOneWayPlatformsThisFrame = true;
            }

            _controller.move(_velocity * Time.deltaTime);
            // The camera only follows rightward or idle movement. Moving left never pulls it back,
            // which together with the clamp below keeps the screen scrolling one way.
            if (normalizedHorizontalSpeed >= 0)
            {
                if (gameObject.transform.localPosition.x >= MainScene.Instance.cameraObj.localPosition.x)
                {
                    // Snaps the camera's x to the player, keeps its y, and fixes z at -10 so it
                    // stays in front of the scene.
                    MainScene.Instance.cameraObj.localPosition =
                        new Vector3(gameObject.transform.localPosition.x,
                            MainScene.Instance.cameraObj.localPosition.y, -10f);
                    postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x +
                                           MainScene.Instance.cameraObj.localPosition.x + 0.1f;
                }
            }

            if (gameObject.transform.localPosition.x < postLeftCamera_Cache)
            {
                gameObject.transform.localPosition = new Vector3(postLeftCamera_Cache,
                    gameObject.transform.localPosition.y, 0f);
            }

            // Takes the velocity the controller actually achieved, so a wall or ceiling hit
            // cancels that component for the next frame.
            _velocity = _controller.velocity;
            // Falling below the death line starts the death path on the next Update, through the
            // else branch at the end.
            if (transform.localPosition.y < postPlayer_DieY && !isTriggerMatCong)
            {
                playerDie = true;
            }

            // Three vertical casts at x offsets +0.126, 0 and -0.126. Each runs from 0.21 above
            // the position to 0.438 below, against the enemy layer mask.
            for (int i = -1; i < 2; i++)
            {
                RaycastHit2D checkLayer_Enemy = Physics2D.Linecast(
                    new Vector2(transform.position.x - 0.126f * i, transform.position.y + 0.21f),
                    new Vector2(transform.position.x - 0.126f * i, transform.position.y - 0.438f),
                    MainScene.Instance.layerEnemy);
                Debug.DrawLine(new Vector2(transform.position.x - 0.126f * i, transform.position.y + 0.21f),
                    new Vector2(transform.position.x - 0.126f * i, transform.position.y - 0.438f), Color.blue);
                if (checkLayer_Enemy && checkLayer_Enemy.collider != null)
                {
                    // Layer 14 with a decoded tag marks a stompable part whose parent holds the
                    // EnemyController.
                    if (checkLayer_Enemy.collider.transform.gameObject.layer == 14 &&
                        checkLayer_Enemy.collider.transform.gameObject.tag ==
                        EncryptManager.getInstance().decode("IVEtIzcRJ1EhPg=="))
                    {
                        // Counts as a stomp when the player is airborne and the enemy is alive, or
                        // whenever the enemy is already dead.
                        if (!_controller.isGrounded && !checkLayer_Enemy.collider.transform.parent
                                .GetComponent<EnemyController>().enemyDie ||
                            checkLayer_Enemy.collider.transform.parent.GetComponent<EnemyController>().enemyDie)
                        {
                            if (!GameContex.isShield && !baovePlayer)
                            {
                                if (checkLayer_Enemy && checkLayer_Enemy.collider != null)
                                {
                                    if (!_controller.isGrounded && !checkLayer_Enemy.collider.transform.parent
                                            .GetComponent<EnemyController>().enemyDie ||
                                        checkLayer_Enemy.collider.transform.parent.GetComponent<EnemyController>()
                                            .enemyDie)
                                    {
                                        // Bounce after a stomp: sqrt(0.268 * 2.0 * 25) =
                                        // sqrt(13.4), about 3.66 units per second at normal
                                        // height. The move is applied at once so the next cast
                                        // starts higher.
                                        _velocity.y = Mathf.Sqrt(0.268f * jumpHeight * -gravity);
                                        _controller.move(_velocity * Time.deltaTime);
                                        if (!playerDie)
                                        {
                                            // Passes the player's facing to EnemyDie: true when
                                            // localScale.x is negative, which means facing left.
                                            if (transform.localScale.x < 0)
                                            {
                                                checkLayer_Enemy.collider.transform.parent
                                                    .GetComponent<EnemyController>()
                                                    .EnemyDie(true);
                                            }
                                            else
                                            {
                                                checkLayer_Enemy.collider.transform.parent
                                                    .GetComponent<EnemyController>()
                                                    .EnemyDie(false);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (GameContex.isShield)
                            {
                                checkLayer_Enemy.collider.transform.parent.GetComponent<EnemyController>()
                                    .EnemyDie_TriggerHead();
                            }

                            // Skips the layer 11 damage check for this ray, so the same enemy
                            // cannot be stomped and also hurt the player on one cast.
                            continue;
                        }
                    }

                    // Layer 11 with either decoded tag is a body that hurts on contact. The
                    // EnemyController sits on the hit object itself, not on its parent.
                    if (checkLayer_Enemy.collider.transform.gameObject.layer == 11)
                    {
                        if (checkLayer_Enemy.collider.transform.gameObject.tag ==
                            EncryptManager.getInstance().decode("DFopKhE=") ||
                            checkLayer_Enemy.collider.transform.gameObject.tag ==
                            EncryptManager.getInstance().decode("DFopKhFG"))
                        {
                            // With the shield active the enemy is killed. The damage check below
                            // still runs, but it only ends in a hit when baovePlayer is false and
                            // the enemy is still alive.
                            if (GameContex.isShield)
                            {
                                checkLayer_Enemy.collider.transform.gameObject.GetComponent<EnemyController>()
                                    .EnemyDie_TriggerHead();
                            }

                            if (!baovePlayer && !checkLayer_Enemy.collider.transform.gameObject
                                    .GetComponent<EnemyController>().enemyDie)
                            {
                                GameContex.isShooting = false;
                                if (GameContex.isSupperMario)
                                {
                                    _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFlklKQErIFAgIg=="));
                                    SoundManager.ToSmall();
                                    GameContex.isSupperMario = false;
                                    jumpHeight = 2.0f;
                                    baovePlayer = true;
                                    shieldObj.SetActive(true);
                                    StartCoroutine(EncryptManager.getInstance().decode("D10iLhscFnYtKD4R"));
                                }
                                else
                                {
                                    if (!checkLayer_Enemy.collider.transform.gameObject
                                        .GetComponent<EnemyController>().enemyDie)
                                    {
                                        playerDie = true;
                                        GetComponent<BoxCollider2D>().enabled = false;
                                        GetComponent<tk2dSprite>().SortingOrder = 5;
                                        Destroy(_controller);
                                        GetComponent<Rigidbody2D>().isKinematic = false;
                                        GetComponent<Rigidbody2D>().gravityScale = 1.0f;
                                        GetComponent<Rigidbody2D>().AddForce(new Vector2(5.0f,6.0f));
                                        GetComponent<Rigidbody2D>().velocity = new Vector2(1.0f,	3.0f);
                                        GetComponent<Rigidbody2D>().AddTorque(-26);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Three upward casts for head hits. The centre cast starts 0.31 above the position and
            // the side casts at ±0.155 start 0.2898 above; all end 0.11 above.
            for (int i = -1; i < 2; i++)
            {
                float posMarioCenterYMin;
                if (i == -1)
                {
                    posMarioCenterYMin = 0.31f;
                }
                else
                {
                    posMarioCenterYMin = 0.2898f;
                }

                float posMarioCenterXMin;
                if (i == -1)
                {
                    posMarioCenterXMin = 0f;
                }
                else if (i == 0)
                {
                    posMarioCenterXMin = 0.155f;
                }
                else
                {
                    posMarioCenterXMin = -0.155f;
                }

                Debug.DrawLine(new Vector3(transform.position.x + posMarioCenterXMin,
                    transform.position.y + posMarioCenterYMin),
                    new Vector3(transform.position.x + posMarioCenterXMin, transform.position.y + 0.18f), Color.white);
                RaycastHit2D checkLayer_HeadTrigger = Physics2D.Linecast(
                    new Vector3(transform.position.x + posMarioCenterXMin, transform.position.y + posMarioCenterYMin),
                    new Vector3(transform.position.x + posMarioCenterXMin, transform.position.y + 0.11f),
                    MainScene.Instance.mask_HeadTrigger);
                if (checkLayer_HeadTrigger.collider != null)
                {
                    if (checkLayer_HeadTrigger.collider.transform.gameObject.tag ==
                        EncryptManager.getInstance().decode("C0YlJAM="))
                    {
                        // A head hit cancels any pending boosted jump, so the player cannot double
                        // jump out of a block hit.
                        isOkPressX2 = false;
                        jumpX2ClickDup = false;
                        // MainScene.Instance.readyHead stops one block hit from being handled on
                        // several frames or rays. It is cleared below, and ReadyHead sets it true
                        // again after 0.38 s.
                        if (MainScene.Instance.readyHead)
                        {
                            _velocity.x = 0f;
                            checkLayer_HeadTrigger.collider.transform.gameObject.GetComponent<Brick_Item_Controller>()
                                .TriggerHead();
                            // Only while the block still reports items does the hit also reach
                            // objects standing on it: it kills an enemy there and reverses an
                            // item's direction.
                            if (!checkLayer_HeadTrigger.collider.transform.gameObject
                                .GetComponent<Brick_Item_Controller>().het_item)
                            {
                                if (checkLayer_HeadTrigger.collider.transform.gameObject
                                    .GetComponent<Brick_Item_Controller>().enemyOnBrick != null)
                                {
                                    checkLayer_HeadTrigger.collider.transform.gameObject
                                        .GetComponent<Brick_Item_Controller>().enemyOnBrick
                                        .GetComponent<EnemyController>().EnemyDie_TriggerHead();
                                }

                                if (checkLayer_HeadTrigger.collider.transform.gameObject
                                    .GetComponent<Brick_Item_Controller>().namOnBrick != null)
                                {
                                    checkLayer_HeadTrigger.collider.transform.gameObject
                                        .GetComponent<Brick_Item_Controller>().namOnBrick
                                        .GetComponent<Item_Nam_Controller>().Change_normalizedHorizontalSpeed();
                                }
                            }

                            MainScene.Instance.readyHead = false;
                            StartCoroutine(EncryptManager.getInstance().decode("G1EtIxE8LFUo"));
                        }
                    }
                }
            }
        }
        else
        {
            // Runs on every frame while playerDie is set, so the coroutine named here is started
            // once per frame until the scene changes.
            _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFlklKQErLV0p"));
            StartCoroutine(EncryptManager.getInstance().decode("GVgtPg0GDV0p"));
        }
    }

    /// <summary>
    /// Waits 0.38 s, then re-enables head hits on blocks through MainScene.Instance.readyHead.
    /// </summary>
    IEnumerator ReadyHead()
    {
        yield return new WaitForSeconds(0.38f);
        MainScene.Instance.readyHead = true;
    }

    /// <summary>
    /// After 15 s starts a coroutine named by a decoded string, then returns to the idle animation
    /// for the current power state, checked in shooting, isSupperMario, default order.
    /// </summary>
    IEnumerator RemoveShieldStar()
    {
        yield return new WaitForSeconds(15f);
        StartCoroutine(EncryptManager.getInstance().decode("GlwlIgQQGkAtNTcgJnItKxsR"));
        if (GameContex.isShooting)
        {
            _animator.Play(EncryptManager.getInstance().decode("K0EgKw0AFl0oKw0="));
        }
        else if (GameContex.isSupperMario)
        {
            _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFkc5NxgRO2slIwQR"));
        }
        else
        {
            _animator.Play(EncryptManager.getInstance().decode("OVgtPg0GFlklKQErIFAgIg=="));
        }
    }

    /// <summary>
    /// Clears the static shield flag one second after it starts.
    /// </summary>
    IEnumerator ShieldStar_ToFalse()
    {
        yield return new WaitForSeconds(1f);
        GameContex.isShield = false;
    }

    /// <summary>
    /// Each down handler is ignored while MainScene.Instance.isStopClick is set. Up handlers always
    /// clear their flag, so a release is never lost.
    /// </summary>
    public void Btn_PlayerLeftDown()
    {
        if (!MainScene.Instance.isStopClick)
        {
            MainScene.Instance.isPlayerLeft = true;
            SoundManager.PlayClickButton();
        }
    }

    public void Btn_PlayerLeftUp()
    {
        MainScene.Instance.isPlayerLeft = false;
    }

    public void Btn_PlayerRightDown()
    {
        if (!MainScene.Instance.isStopClick)
        {
            SoundManager.PlayClickButton();
            MainScene.Instance.isPlayerRight = true;
            // When the player is at a MatCong object whose isNgang is set, pressing right enters
            // it. This takes the next level from that object and blocks all further button input.
            if (matCongTrigger != null)
            {
                if (matCongTrigger.GetComponent<MatCongController>().isNgang)
                {
                    PlayerTrigger_CongNgang();
                    GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController>().numLevelNext;
                    MainScene.Instance.isStopClick = true;
                }
            }
        }
    }

    public void Btn_PlayerRightUp()
    {
        MainScene.Instance.isPlayerRight = false;
    }

    public void Btn_PlayerDownDown()
    {
        if (!MainScene.Instance.isStopClick)
        {
            SoundManager.PlayClickButton();
            if (matCongTrigger != null)
            {
                // Same entry as the right button, but for objects marked isDoc, and it uses the
                // vertical movement.
                if (matCongTrigger.GetComponent<MatCongController>().isDoc)
                {
                    PlayerTrigger_CongDoc();
                    GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController>().numLevelNext;
                    MainScene.Instance.isStopClick = true;
                }
            }
        }
    }

    public void Btn_PlayerDownUp()
    {
        MainScene.Instance.isPlayerRight = false;
    }

    /// <summary>
    /// Double-tap jump. The first press while grounded opens the jumpX2ClickDup window; a second
    /// press inside it sets a boosted upward speed.
    /// </summary>
    public void Btn_PlayerJumpDown()
    {
        if (!MainScene.Instance.isStopClick)
        {
            // Checked before the grounded test below, so a single press from the ground does not
            // boost; it only opens the window.
            if (jumpX2ClickDup)
            {
                // Boost speed is sqrt(2.1383998 * 25) = sqrt(53.46), about 7.31. One frame of
                // gravity (-20 * deltaTime) is applied here at once.
                _velocity.y = Mathf.Sqrt(2.1383998f * -gravity);
                _velocity.y += gravity * 0.8f * Time.deltaTime;
                isPlayerJumpX2 = true;
                isOkPressX2 = false;
                SoundManager.BigJump();
                jumpX2ClickDup = false;
            }

            if (_controller.isGrounded)
            {
                isOkPressX2 = true;
                jumpX2ClickDup = true;
                StartCoroutine(EncryptManager.getInstance().decode("G1EtIxE+PFk8H1o1LlUlKQ=="));
                SoundManager.Jump();
            }

            // Update reads this flag on the next grounded frame to do the normal jump.
            MainScene.Instance.isPlayerJump = true;
        }
    }

    /// <summary>
    /// Closes the double-tap window 0.268 s after it opens.
    /// </summary>
    IEnumerator ReadyJumpX2Again()
    {
        yield return new WaitForSeconds(0.268f);
        jumpX2ClickDup = false;
    }

    /// <summary>
    /// Called repeatedly while the jump button is held. The counter rises even while input is
    /// blocked, and only the exact 12th call can apply the boost.
    /// </summary>
    public void Btn_PlayerJumpPress()
    {
        timePressJump++;
        if (!MainScene.Instance.isStopClick)
        {
            if (timePressJump == 12)
            {
                if (!isPlayerJumpX2)
                {
                    if (isOkPressX2)
                    {
                        // Hold boost: sqrt(2.0484 * 25) = sqrt(51.21), about 7.16. It is slightly
                        // weaker than the double-tap boost and also gets one frame of gravity at
                        // once.
                        _velocity.y = Mathf.Sqrt(2.0484f * -gravity);
                        _velocity.y += gravity * 0.8f * Time.deltaTime;
                        isPlayerJumpX2 = true;
                        isOkPressX2 = false;
                        SoundManager.BigJump();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets all per-hold jump state so the next press starts counting from zero.
    /// </summary>
    public void Btn_PlayerJumptUp()
    {
        isOkPressX2 = false;
        MainScene.Instance.isPlayerJump = false;
        isPlayerJumpX2 = false;
        timePressJump = 0;
    }

    /// <summary>
    /// Fires only while the shooting power is active and the 0.268 s cooldown has passed.
    /// </summary>
    public void Btn_PlayerShootDown()
    {
        if (!MainScene.Instance.isStopClick && GameContex.isShooting)
        {
            if (readyShootAgain)
            {
                GameObject bullet =
                    (GameObject) Instantiate(bullet_Obj, Vector3.zero, Quaternion.identity);
                Transform bulletTrans = bullet.transform;
                SoundManager.PlayerShoot();
                isShoot = true;
                // A negative scale means facing left, so the bullet spawns 0.2 to the left with
                // negative speed; otherwise it spawns to the right. It is always 0.16 below the
                // player's local y.
                if (0 > transform.localScale.x)
                {
                    bullet.GetComponent<BulletPlayer_Controller>().normalizedHorizontalSpeed = -0.68f;
                    bulletTrans.localPosition = new Vector3(transform.localPosition.x - 0.2f,
                        transform.localPosition.y - 0.16f, 0f);
                }
                else
                {
                    bullet.GetComponent<BulletPlayer_Controller>().normalizedHorizontalSpeed = 0.68f;
                    bulletTrans.localPosition = new Vector3(transform.localPosition.x + 0.2f,
                        transform.localPosition.y - 0.16f, 0f);
                }

                // localPosition was set while the bullet had no parent, so it acted as a world
                // position. Assigning the parent afterwards keeps that world position.
                bulletTrans.parent = MainScene.Instance.Ins_Obj_Parent.transform;
                readyShootAgain = false;
                StartCoroutine(EncryptManager.getInstance().decode("G1EtIxEnIVsjMykTKF0i"));
            }
        }
    }

    public void Btn_PlayerShootUp()
    {
        isShoot = false;
    }

    IEnumerator ReadyShootAgain()
    {
        yield return new WaitForSeconds(0.268f);
        readyShootAgain = true;
    }

    /// <summary>
    /// Only the first run while isStopClick is clear does the work. It sets the flag itself, so any
    /// later run ends at once.
    /// </summary>
    IEnumerator PlayerDie()
    {
         if (!MainScene.Instance.isStopClick)
            {
                 MainScene.Instance.isStopClick = true;
    
                StartCoroutine(EncryptManager.getInstance().decode("GlwjMCodLnYtKQYRO3UoKgcQ"));
                // A life is lost before the check. For example, numLifes 0 becomes -1, which
                // triggers the full reset to level 1, zero coins and score, and 6 lives.
                GameContex.numLifes--;
                GameContex.isSupperMario = false;
                GameContex.isShooting = false;
                GameContex.isShield = false;
                Debug.LogError(EncryptManager.getInstance().decode("DlUhIisbJ0ApP0YaPFkALg4ROhQ=") + GameContex.numLifes);
                if (GameContex.numLifes < 0)
                {
                    SoundManager.GameOver();
                    GameContex.curLevel = 1;
                    GameContex.numCoin = 0;
                    GameContex.numScore = 0;
                    GameContex.numLifes = 6;
                }
                else
                {
                    SoundManager.PlayerDie();
                }
    
                // Lets the death sound and fall play for 1.6 s before loading the scene named by a
                // decoded string.
                yield return new WaitForSeconds(1.6f);
                Application.LoadLevel(EncryptManager.getInstance().decode("G1EtIxE="));
            }
    }

    /// <summary>
    /// Shows the big banner 0.6 s later, but only while MainScene.Instance.numTime is 180 or less.
    /// </summary>
    IEnumerator ShowBigBannerAdmod()
    {
        yield return new WaitForSeconds(0.6f);
        if (MainScene.Instance.numTime < 181)
        {
            ShowAdmob.Instance.ShowBigBanner();
        }
    }

    /// <summary>
    /// Blocks input at once, shows the win effect, and after 1.6 s opens the win popup and hides
    /// the movement buttons.
    /// </summary>
    IEnumerator PlayerWin()
    {
        MainScene.Instance.isStopClick = true;
        MainScene.Instance.effectWinObj.SetActive(true);
        yield return new WaitForSeconds(1.6f);
        MainScene.Instance.popupWin.SetActive(true);
        MainScene.Instance.moveButton_Parent.SetActive(false);
    }

    /// <summary>
    /// Hands the body to the Rigidbody2D just like death, but with sorting order 0. It then starts
    /// two coroutines named by decoded strings; isTriggerMatCong keeps Update from touching the
    /// destroyed controller.
    /// </summary>
    public void PlayerTrigger_CongNgang()
    {
        isTriggerMatCong = true;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<tk2dSprite>().SortingOrder = 0;
        Destroy(_controller);
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Rigidbody2D>().gravityScale = 1.0f;

        StartCoroutine(EncryptManager.getInstance().decode("GVgtPg0GFnkjMQ03JlorCQ8VJ1M="));
        StartCoroutine(EncryptManager.getInstance().decode("GVgtPg0GHl0i"));
    }

    /// <summary>
    /// Slides the player 1 unit right in steps of 0.022, about 46 steps. Each step waits at least
    /// 0.008 s and at least one frame.
    /// </summary>
    IEnumerator Player_MoveCongNgang()
    {
        float posAdd = 0.022f;
        float posAddMax = transform.localPosition.x + 1f;
        while (true)
        {
            yield return new WaitForSeconds(0.008f);
            transform.localPosition =
                new Vector3(transform.localPosition.x + posAdd, transform.localPosition.y, 0f);
            if (transform.localPosition.x >= posAddMax)
            {
                break;
            }
        }
    }

    public void PlayerTrigger_CongDoc()
    {
        isTriggerMatCong = true;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<tk2dSprite>().SortingOrder = 0;
        Destroy(_controller);
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Rigidbody2D>().gravityScale = 1.0f;
        StartCoroutine(EncryptManager.getInstance().decode("GVgtPg0GFnkjMQ03JlorAwcX"));
        StartCoroutine(EncryptManager.getInstance().decode("GVgtPg0GHl0i"));
    }

    /// <summary>
    /// Moves the player 1 unit down in 0.022 steps, with the same timing as the horizontal version.
    /// It stops once local y is at or below the start minus 1.
    /// </summary>
    IEnumerator Player_MoveCongDoc()
    {
        float posAdd = 0.022f;
        float posAddMax = transform.localPosition.y - 1f;
        while (true)
        {
            yield return new WaitForSeconds(0.008f);
            transform.localPosition =
                new Vector3(transform.localPosition.x, transform.localPosition.y - posAdd, 0f);
            if (transform.localPosition.y <= posAddMax)
            {
                break;
            }
        }
    }
}

/*
 * Drives the player character: each frame it picks an animation from input and flags, moves
 * horizontally from the axis input, and jumps with an impulse. Collisions keep the flags in step:
 * ground contact resets grounded and air state. Enemy contact counts as footing, costs 10 health
 * and updates the HUD bar, and at zero health it deactivates the player and schedules a switch to
 * the gameOver scene. Sounds go through the audio_manager and the bar through the healthBar, both
 * found by tag in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class leon : MonoBehaviour
{
    /// <summary>
    /// movementX holds the last GetAxisRaw value; moveforce is in units per second, so at 10 a held
    /// key moves 10 units each second.
    /// </summary>
    [SerializeField] private float movementX, moveforce = 10f, jumpforce = 10f;
    public bool isGrounded = true;
    private bool isAlive = true;
    public int health = 100;

    private string ENEMY = "enemy";
    private string GROUND = "ground";
    private string WALK_ANIM = "walk";
    private string IDLE_ANIM = "idle";
    private string AIM_ANIM = "aim";
    private string SHOOT_ANIM = "fire";
    private string JUMP_ANIM = "jump";

    private string currentState;
    private bool isAiming, inAir, isShooting, onZombie;
    public bool isMoving;
    private Rigidbody2D mybody;
    private SpriteRenderer spr;
    private Animator anim;
    private audio_manager audioManager;

    //HUD & UI
    healthBar healthBar;


    private void Awake()
    {
        mybody = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        spr = GetComponent<SpriteRenderer>();
        // Both lookups run in Awake, so objects tagged audio and healthBar must already be in the
        // loaded scene; Start then uses the healthBar found here.
        audioManager = GameObject.FindGameObjectWithTag("audio").GetComponent<audio_manager>();
        this.healthBar = GameObject.FindGameObjectWithTag("healthBar").GetComponent<healthBar>();
    }
    private void Start()
    {
        //HUD & UI
        this.healthBar.setMaxHealth(health);
    }
    void Update()
    {
        // animate runs before move, so it reads movementX from the previous frame's input.
        animate();
        move();
        jump();
    }
    private void ChangeAnimationState(string newState)
    {
        // Play is called only when the requested state changes, so currentState always names the
        // last state played.
        if (currentState == newState) return;
        anim.Play(newState);
        currentState = newState;
    }
    void move()
    {
        // While aiming, movementX is not refreshed, so it keeps the 0 that let aiming start.
        if (isAlive && !isAiming)
        {
            movementX = Input.GetAxisRaw("Horizontal");
            transform.position += new Vector3(movementX, 0f, 0f) * Time.deltaTime * moveforce;
        }
    }
    void animate()
    {
        if (Input.GetKeyUp(KeyCode.Mouse1))
        {
            isAiming = false;
        }
        // Branch order sets priority: walking beats aiming, aiming beats the jump pose, and idle
        // is the fallback.
        if (movementX > 0)
        {
            ChangeAnimationState(WALK_ANIM);
            spr.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else if (movementX < 0)
        {
            ChangeAnimationState(WALK_ANIM);
            // A 180 degree turn about Y mirrors the sprite to face left.
            spr.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        else if (Input.GetKey(KeyCode.Mouse1))
        {
            if (isGrounded)
            {
                if (Input.GetKeyDown(KeyCode.Mouse1))
                {
                    audioManager.PlaySFX(audioManager.player_aim);
                }
                isAiming = true;
                ChangeAnimationState(AIM_ANIM);
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    // The fire state is requested only on the click frame; the next frame requests
                    // aim again.
                    ChangeAnimationState(SHOOT_ANIM);
                }
            }
        }
        else if (inAir && !onZombie)
        {
            ChangeAnimationState(JUMP_ANIM);
        }
        else
        {
            ChangeAnimationState(IDLE_ANIM);
        }

    }

    void jump()
    {
        //normal jump
        if (isGrounded || onZombie)
        {
            // A jump needs footing on ground or a zombie, no jump already in progress, and no
            // aiming; the impulse adds jumpforce to vertical momentum once.
            if (!inAir && !isAiming && Input.GetButtonDown("Jump"))
            {
                audioManager.PlaySFX(audioManager.player_jump);
                mybody.AddForce(new Vector2(0f, jumpforce), ForceMode2D.Impulse);
                isGrounded = false;
                inAir = true;
            }
        }

    }


    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag(GROUND))
        {
            isGrounded = true;
            onZombie = false;
            inAir = false;
        }
        if (collision.gameObject.CompareTag(ENEMY))
        {
            // Landing on an enemy counts as footing, so jump() allows a jump from its top.
            onZombie = true;
            inAir = false;
            // Each enemy contact costs 10, so from 100 the tenth hit reaches 0 and takes the death
            // branch below.
            health -= 10;
            //HUD & UI
            this.healthBar.setHealth(health);

            if (health > 0)
            {
                audioManager.PlaySFX(audioManager.player_dmg);
            }
            if (health <= 0)
            {
                Debug.Log("2");
                isAlive = false;
                Debug.Log("0");
                audioManager.PlaySFX(audioManager.player_death);
                gameObject.SetActive(false);
                Invoke("sceneChanger", 1.6f);
            }

        }
    }

    void sceneChanger()
    {
        SceneManager.LoadScene("gameOver");
    }
}

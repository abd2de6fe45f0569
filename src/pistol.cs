/*
 * Fires pistol bullets, keeping its own grounded, moving and aiming flags rather than reading them
 * from the player. Each frame a Jump press clears grounded, moveCheck compares the tracked
 * transform's x with last frame, and then shoot spawns a bullet and plays the pistol sound on a
 * left click while aiming on the ground and standing still. Ground collisions set grounded again.
 */
using UnityEngine;

public class pistol : MonoBehaviour
{
    public Transform pos;
    private bool isCooldown;
    private float cooldowntime = 0.1f;
    public Transform firepoint;
    private bool grounded = true, aiming, moving, onZombie;
    private string GROUND = "ground";
    private string ENEMY = "enemy";
    private float old_pos;
    private audio_manager audioManager;
    public GameObject pistol_bullet;
    private void Awake()
    {
        audioManager = GameObject.FindGameObjectWithTag("audio").GetComponent<audio_manager>();
    }
    private void Start()
    {
        // Seeding old_pos here makes the first frame count as not moving.
        old_pos = pos.transform.position.x;
    }
    void Update()
    {
        if (Input.GetButtonDown("Jump"))
        {
            // Cleared on the press itself; only a later ground collision sets it back.
            grounded = false;
        }
        // moveCheck runs before shoot, so the fire check sees this frame's movement.
        moveCheck();
        shoot();
    }
    void shoot()
    {
        // The release counts anywhere; firing requires standing still on the ground while the
        // right mouse button is held.
        if (Input.GetKeyUp(KeyCode.Mouse1))
        {
            aiming = false;
        }
        if (grounded && !moving)
        {
            if (Input.GetKey(KeyCode.Mouse1))
            {
                aiming = true;
            }

            if (aiming && Input.GetKeyDown(KeyCode.Mouse0))
            {
                // The bullet flies along firepoint's right axis, so firepoint's rotation sets its
                // direction.
                Instantiate(pistol_bullet, firepoint.position, firepoint.rotation);
                audioManager.PlaySFX(audioManager.pistol);

            }
        }

    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag(GROUND))
            grounded = true;

        if (collision.gameObject.CompareTag(ENEMY))
            onZombie = true;
    }
    void moveCheck()
    {
        if (old_pos != pos.transform.position.x)
        {
            moving = true;
        }
        else if (old_pos == pos.transform.position.x)
        {
            moving = false;
        }
        old_pos = pos.transform.position.x;
    }
}

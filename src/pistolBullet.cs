/*
 * A pistol bullet launched once along its right axis at 50 units per second; on touching an
 * enemy-tagged trigger it deals 15 damage to a zom if one is present, plays the hit sound, leaves
 * a 0.2 second impact effect and destroys itself.
 */
using UnityEngine;

public class pistolBullet : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rb;
    float speed = 50f, dmg = 15f;
    [SerializeField] private GameObject Impact;
    private audio_manager audioManager;
    private void Awake()
    {
        audioManager = GameObject.FindGameObjectWithTag("audio").GetComponent<audio_manager>();
    }
    void Start()
    {
        rb.velocity = transform.right * speed;
    }

    void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.CompareTag("enemy"))
        {
            zom Zombie = hit.GetComponent<zom>();
            // Enemy-tagged objects without a zom component still stop the bullet but take no
            // damage.
            if (Zombie != null)
            {
                Zombie.damage(dmg);
                audioManager.PlaySFX(audioManager.zom_hit);
            }
            GameObject impactEffect = Instantiate(Impact, transform.position, transform.rotation);
            Destroy(impactEffect, 0.2f);
            Destroy(gameObject);
        }
    }
}

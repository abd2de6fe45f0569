/*
 * A gameplay zombie that walks at a constant horizontal speed set by its spawner, takes bullet
 * damage, and on death plays one of two death sounds, removes itself and adds 10 points to the
 * score.
 */
using UnityEngine;

public class zom : MonoBehaviour
{
    [HideInInspector]
    public float speed;
    private audio_manager audioManager;
    int randomSound;
    private float health = 100f;
    private int deathPoints = 10;
    private Rigidbody2D myBody;
    private void Awake()
    {
        myBody = GetComponent<Rigidbody2D>();
        audioManager = GameObject.FindGameObjectWithTag("audio").GetComponent<audio_manager>();
    }
    private void FixedUpdate()
    {
        // Only x is overwritten, so gravity still acts on y.
        myBody.velocity = new Vector2(speed, myBody.velocity.y);
    }
    public void damage(float dmg)
    {
        health -= dmg;

        // The check is strictly below zero: at 15 per bullet, 100 goes 85, 70, 55, 40, 25, 10, -5,
        // so the seventh hit kills.
        if (health < 0)
        {
            die();
        }
    }
    private void die()
    {
        randomSound = Random.Range(0, 2);
        if (randomSound == 0)
        {
            audioManager.PlaySFX(audioManager.zom1_death);
        }
        else
        {
            audioManager.PlaySFX(audioManager.zom2_death);
        }
        Destroy(gameObject);
        ScoreManager.instance.addScore(deathPoints);
    }
}

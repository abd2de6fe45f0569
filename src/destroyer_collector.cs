/*
 * Destroys any object tagged enemy or bullet that enters its trigger; anything else passes
 * untouched.
 */
using UnityEngine;

public class destroyer_collector : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("enemy") || collision.CompareTag("bullet"))
        {
            Destroy(collision.gameObject);
        }
    }
}

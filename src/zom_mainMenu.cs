/*
 * Menu-scene zombie that only walks: each physics step sets x velocity to speed and keeps the y
 * velocity.
 */
using UnityEngine;

public class zom_mainMenu : MonoBehaviour
{
    [HideInInspector]
    public float speed;
    private Rigidbody2D myBody;

    private void Awake()
    {
        myBody = GetComponent<Rigidbody2D>();
    }
    private void FixedUpdate()
    {
        myBody.velocity = new Vector2(speed, myBody.velocity.y);
    }
}

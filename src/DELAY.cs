using UnityEngine;

public class DELAY : MonoBehaviour
{
    void Start()
    {
        // Hidden at Start so the object stays off for the first five seconds; Invoke still fires
        // because this component's own timer keeps running while inactive.
        gameObject.SetActive(false);
        Invoke("delay", 5f); // Call the "delay" method after 5 seconds
    }
    void delay()
    {
        gameObject.SetActive(true);
    }
}

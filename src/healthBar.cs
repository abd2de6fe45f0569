/*
 * Mirrors integer health onto a UI Slider: setMaxHealth sets the top of the range and setHealth
 * sets the current value.
 */
using UnityEngine;
using UnityEngine.UI;

public class healthBar : MonoBehaviour
{
    [SerializeField] Slider slider;

    public void setMaxHealth(int health)
    {
        slider.maxValue = health;
    }
    public void setHealth(int health)
    {
        slider.value = health;
    }
}

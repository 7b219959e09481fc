/*
 * Keeps a UI slider in step with a Damageable's health by polling it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    [SerializeField] private Slider slider;
    [SerializeField] private Damageable damageable;

    public void SetMaxHealth(int health)
    {
        // Both values are set, so the bar starts full.
        slider.maxValue = health;
        slider.value = health;
    }

    public void SetHealth(int health)
    {
        slider.value = health;
    }

    private void Update()
    {
        SetHealth(damageable.Health); 
    }
}

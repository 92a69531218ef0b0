using UnityEngine;
using UnityEngine.UI;


public class healthBarScript : MonoBehaviour
{
    public Slider healthBarSlider;
    public Gradient gradient;
    public Image fill;


    // Start is called before the first frame update
    void Start()
    {
    }

    public void SetHealth(float hp){
        healthBarSlider.value = hp;
        fill.color = gradient.Evaluate(healthBarSlider.normalizedValue); //gives normalized value between 0 and 1
    }
    public void SetMaxHealth(float hp){
        healthBarSlider.maxValue = hp;
        healthBarSlider.minValue = 0;
        fill.color = gradient.Evaluate(1f);
    }
}

/*
 * Fires one fading camera shake with the set magnitude, roughness and fade-out time each time Left
 * Shift is pressed.
 */
using UnityEngine;

public class ShakeOnKeyPress : MonoBehaviour {
    public float Magnitude = 2;
    public float Roughness = 10;
    public float FadeOutTime = 5;


    void Update() {
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            EZCameraShake.CameraShaker.Instance.ShakeOnce(Magnitude, Roughness, 0, FadeOutTime);
        }
    }
}

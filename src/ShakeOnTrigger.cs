/*
 * Drives a camera shake from a 3D trigger. The shake starts silent, fades in over one second while
 * a Player-tagged collider is inside, and fades out over three seconds after it leaves.
 */
using UnityEngine;

public class ShakeOnTrigger : MonoBehaviour {
    EZCameraShake.CameraShakeInstance _shakeInstance;

    void Start() {
        _shakeInstance = EZCameraShake.CameraShaker.Instance.StartShake(2, 15, 2);
        _shakeInstance.StartFadeOut(0);
        _shakeInstance.DeleteOnInactive = false;


    }

    private void OnTriggerEnter(Collider c) {
        if(c.CompareTag("Player")) {
            _shakeInstance.StartFadeIn(1);
        }
    }

    private void OnTriggerExit(Collider c) {
        if(c.CompareTag("Player")) {
            _shakeInstance.StartFadeOut(3);
        }
    }
	
}

/*
 * Keeps one endless camera shake running and scales its strength each frame by how close the
 * Player is. For example, a player half of Distance away gets half strength.
 */
using UnityEngine;

public class ShakeByDistance : MonoBehaviour {
    public float Distance = 10;
    public GameObject Player;

    EZCameraShake.CameraShakeInstance _shakeInstance;

    void Start() {
        _shakeInstance = EZCameraShake.CameraShaker.Instance.StartShake(2, 14, 0);
    }

    void Update() {
        float distFromPlayer = Vector3.Distance(Player.transform.position, transform.position);
        _shakeInstance.ScaleMagnitude = 1 - Mathf.Clamp01(distFromPlayer / Distance);
    }
}

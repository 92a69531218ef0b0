// Replacement for the camera-shake package, written from its callers here (ShakeOnKeyPress,
// ShakeByDistance, ShakeOnTrigger): the camera's local position is offset by the sum of the live shakes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;
        internal readonly List<CameraShakeInstance> shakes = new List<CameraShakeInstance>();
        Vector3 restPosition, offset;

        void Awake()
        {
            Instance = this;
            restPosition = transform.localPosition;
        }

        void Update()
        {
            offset = Vector3.zero;
            foreach (var shake in shakes.ToList())
            {
                offset += shake.Update();
                if (shake.DeleteOnInactive && shake.inactive) shakes.Remove(shake);
            }
            // Only the local position moves here; the package's shaker also turns the camera by
            // each shake's rotation influence.
            transform.localPosition = restPosition + offset;
        }

        // A sustained shake: it stays at full strength once faded in.
        public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime) =>
            Add(new CameraShakeInstance(magnitude, roughness, -1), fadeInTime);

        // A one-shot shake: it fades in, then out, and is dropped.
        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime) =>
            Add(new CameraShakeInstance(magnitude, roughness, fadeOutTime) { DeleteOnInactive = true }, fadeInTime);

        CameraShakeInstance Add(CameraShakeInstance shake, float fadeInTime)
        {
            shakes.Add(shake);
            shake.StartFadeIn(fadeInTime);
            return shake;
        }

        public override string ToString() => $"CameraShaker {shakes.Count} shakes, offset {offset}";
    }

    public class CameraShakeInstance
    {
        public float ScaleMagnitude = 1;
        public bool DeleteOnInactive;
        readonly float magnitude, roughness;
        float fade, fadeSpeed, fadeOutTime, tick = Random.Range(0f, 100f);

        internal CameraShakeInstance(float magnitude, float roughness, float fadeOutTime)
        {
            this.magnitude = magnitude;
            this.roughness = roughness;
            this.fadeOutTime = fadeOutTime;
        }

        internal bool inactive => fade <= 0 && fadeSpeed <= 0;

        public void StartFadeIn(float seconds) => Fade(seconds, 1);

        public void StartFadeOut(float seconds) => Fade(seconds, -1);

        void Fade(float seconds, int direction)
        {
            fadeSpeed = seconds > 0 ? direction / seconds : 0;
            if (seconds <= 0) fade = direction > 0 ? 1 : 0;
        }

        internal Vector3 Update()
        {
            fade = Mathf.Clamp01(fade + fadeSpeed * Time.deltaTime);
            if (fade >= 1 && fadeOutTime >= 0)
            {
                StartFadeOut(fadeOutTime);
                fadeOutTime = -1;
            }
            tick += Time.deltaTime * roughness;
            float size = magnitude * fade * ScaleMagnitude;
            // The package samples Perlin noise for the shake; this stub multiplies sines instead.
            return new Vector3(Mathf.Sin(tick * 1.7f) * Mathf.Sin(tick * 0.9f + 1), Mathf.Sin(tick * 1.3f + 2) * Mathf.Sin(tick * 1.1f + 3)) * size;
        }
    }
}

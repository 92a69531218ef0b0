// Stand-in for Unity's camera, rendering, animation and audio components.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5, nearClipPlane = 0.3f;

        // Orthographic: the screen's centre is the camera's position, its height 2 * orthographicSize.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;
        public override string ToString() => $"{base.ToString()} sprite {sprite} order {sortingOrder}";
    }

    public class Sprite : Object { }

    public class Animator : Behaviour
    {
        public string trigger;
        public void SetTrigger(string name) => trigger = name;
        public override string ToString() => $"{base.ToString()} trigger {trigger}";
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // Plays for the clip's length in real time, as Unity's audio does whatever the time scale.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float until = -1;

        public void Play()
        {
            if (enabled) until = Time.unscaledTime + (clip == null ? 0 : clip.length);
        }

        public bool isPlaying => enabled && gameObject.activeInHierarchy && Time.unscaledTime < until;
        public override string ToString() => $"AudioSource {clip}" + (enabled ? "" : " (off)") + (isPlaying ? " playing" : "");
    }
}

// Stand-in for the Unity engine (UnityEngine): the built-in components, holding the state the
// scripts set and the host reads. No rendering, sound or physics solver.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float drag;

        /// <summary>A force over one physics step of 0.02 s.</summary>
        public void AddForce(Vector3 force) { velocity += force * 0.02f / mass; }

        /// <summary>No rotation is simulated.</summary>
        public void AddTorque(Vector3 torque) { }
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>There is no physics world, so a ray hits nothing.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            return false;
        }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        /// <summary>A set trigger reads as true through GetBool.</summary>
        public void SetTrigger(string name) { bools[name] = true; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public enum MaterialGlobalIlluminationFlags { None = 0, RealtimeEmissive = 1 }

    public class Material : Object
    {
        public MaterialGlobalIlluminationFlags globalIlluminationFlags;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        /// <summary>
        /// Unity's material getter hands back a per-renderer copy. This stub returns the shared
        /// one, so a change shows on every renderer that uses it.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class SpriteRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();

        public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
        public float GetBlendShapeWeight(int index) => weights.TryGetValue(index, out float v) ? v : 0;
    }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity returns the first enabled camera tagged MainCamera. This stub takes the camera on
        /// the first active object in creation order and ignores tags.
        /// </summary>
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>A plain pinhole view: the screen's height spans 1.15 × z at depth z, centred on the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float scale = 1.15f * position.z / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * scale, p.y + (position.y - Screen.height / 2f) * scale, p.z + position.z);
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }
}

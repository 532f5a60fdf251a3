// Stands in for the Unity engine: assets and components as plain holders of their values; no
// rendering, sound or physics is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name))
                {
                    states[name] = new AnimationState();
                }
                return states[name];
            }
        }

        public void Play(string animation)
        {
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class MeshRenderer : Component
    {
        public int sortingOrder;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>Keeps its settings and the velocity that impulses give it; nothing moves.</summary>
    public class Rigidbody2D : Component
    {
        public bool simulated = true;
        public float mass = 1, gravityScale = 1;
        public Vector2 velocity;
        public float angularVelocity;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force * (1 / mass);
        }

        public void AddTorque(float torque, ForceMode2D mode)
        {
            angularVelocity += torque / mass;
        }
    }

    /// <summary>A box of its object's localScale, centred on its position.</summary>
    public class Collider2D : Component
    {
    }

    public class PolygonCollider2D : Collider2D
    {
        public bool isTrigger;
    }

    public class Camera : Component
    {
        /// <summary>The active object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }

        /// <summary>The screen maps onto a view 22 units high, centred on the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 22f / Screen.height;
            return new Vector3(transform.position.x + (position.x - Screen.width / 2f) * unit, transform.position.y + (position.y - Screen.height / 2f) * unit, 0);
        }
    }
}

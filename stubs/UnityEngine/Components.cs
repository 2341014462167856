// Stand-in for the Unity engine: the built-in components and assets the scripts use. Nothing is
// rendered, simulated or played; they keep the state the scripts set and read.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool detectCollisions = true;

        /// <summary>
        /// Every mode but Impulse is scaled by fixedDeltaTime, so VelocityChange also accrues over
        /// a step here, whereas Unity adds a velocity change at once.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // With a mass of 1: an impulse changes the velocity at once; a force over one physics step.
            velocity += force * (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
        public int vertexCount;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// The rect, pivot and pixelsPerUnit arguments are ignored and only the texture is kept,
        /// whereas Unity builds the sprite from all of them.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture };
        }
    }

    public class LensFlare : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        public bool applyRootMotion;

        // host: the state last asked for
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            state = stateName;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // A perspective projection onto the screen, z being the distance along the view.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (p.z == 0f)
                return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
            return new Vector3(Screen.width * 0.5f + p.x / p.z * focal, Screen.height * 0.5f + p.y / p.z * focal, p.z);
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasRenderer : Component
    {
        private float alpha = 1f;

        public float GetAlpha()
        {
            return alpha;
        }

        public void SetAlpha(float value)
        {
            alpha = value;
        }
    }
}

// Stand-in for the Unity engine: the built-in components. They keep their values (an AudioSource whether it is playing)
// and draw or play nothing; NavMeshAgent moves its transform straight toward its destination at its speed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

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

    public class AnimationState
    {
        internal AnimationState()
        {
        }

        public float speed { get; set; } = 1f;

        /// <summary>
        /// Always 0 in this stub; in Unity it is the clip's length in seconds.
        /// </summary>
        public float length { get { return 0f; } }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state))
                    states[name] = state = new AnimationState();
                return state;
            }
        }

        /// <summary>
        /// Plays nothing and returns false in this stub, where Unity starts the default clip.
        /// </summary>
        public bool Play()
        {
            return false;
        }

        public bool Play(string animation)
        {
            return false;
        }

        public void CrossFade(string animation)
        {
        }

        /// <summary>
        /// Always false in this stub, even after Play or CrossFade, unlike Unity, which reports
        /// whether that clip is running.
        /// </summary>
        public bool IsPlaying(string name)
        {
            return false;
        }

        public void Stop()
        {
        }

        public void Rewind()
        {
        }
    }

    public class Animator : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Play(bool withChildren)
        {
        }
    }

    public class Renderer : Component
    {
        Material material;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return material ?? (material = new Material()); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
    }

    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1
    }

    public class Camera : Behaviour
    {
        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.SceneObjects())
                {
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                    {
                        Camera camera = go.GetComponent<Camera>();
                        if (camera != null && camera.enabled)
                            return camera;
                    }
                }
                return null;
            }
        }

        public float orthographicSize { get; set; } = 5f;

        public DepthTextureMode depthTextureMode { get; set; }

        public Color backgroundColor { get; set; }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // Ignores the screen point: every ray starts at the camera and runs along its forward
            // axis, unlike Unity, which casts through the given pixel.
            return new Ray(transform.position, transform.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        public Vector3 center { get; set; }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class CharacterController : Collider
    {
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 destination;
        bool moving;
        float remaining;

        public float speed { get; set; } = 3.5f;

        public float radius { get; set; } = 0.5f;

        public float stoppingDistance { get; set; }

        public bool hasPath { get { return moving; } }

        public float remainingDistance { get { return remaining; } }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            remaining = Vector3.Distance(transform.position, target);
            moving = remaining > stoppingDistance;
            return true;
        }

        // Halts on the path: the agent stands until Resume or the next SetDestination.
        public void Stop()
        {
            moving = false;
        }

        // Goes on along the path that Stop left.
        public void Resume()
        {
            moving = remaining > stoppingDistance;
        }

        // Called by the frame loop after Update: one frame of straight movement, facing the way it goes.
        internal void Move()
        {
            if (!moving)
                return;
            Vector3 offset = destination - transform.position;
            float distance = offset.magnitude;
            float step = Mathf.Min(speed * Time.deltaTime, distance - stoppingDistance);
            if (step > 0f)
            {
                Vector3 direction = offset * (1f / distance);
                transform.position = transform.position + direction * step;
                var flat = new Vector3(direction.x, 0f, direction.z);
                if (flat.sqrMagnitude > 1e-8f)
                    transform.rotation = Quaternion.LookRotation(flat);
            }
            remaining = Vector3.Distance(transform.position, destination);
            if (remaining <= stoppingDistance + 1e-4f)
                moving = false;
        }
    }
}

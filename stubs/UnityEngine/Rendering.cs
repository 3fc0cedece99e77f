// Stand-in for Unity's camera, sprites, renderers, audio, animator and particles: state the game's
// scripts set and read, with orthographic conversions between screen, viewport and world points.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        float HalfWidth { get { return orthographicSize * (rect.width * Screen.width) / (rect.height * Screen.height); } }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x * 2 - 1) * HalfWidth, c.y + (p.y * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / HalfWidth / 2 + 0.5f, (p.y - c.y) / orthographicSize / 2 + 0.5f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3((p.x / Screen.width - rect.x) / rect.width, (p.y / Screen.height - rect.y) / rect.height, p.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3((v.x * rect.width + rect.x) * Screen.width, (v.y * rect.height + rect.y) * Screen.height, v.z);
        }
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// isPlaying stays true from Play until Stop here, even with no clip; Unity's turns false
        /// when a non-looping clip ends and stays false without a clip.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }
}

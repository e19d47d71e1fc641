// Stand-in for the engine's (UnityEngine) sprites, renderers, sound and particles, with the members
// that the game's scripts call. No picture is drawn; a sound that starts is printed, as a device
// would play it.
namespace UnityEngine
{
    public class Sprite : Object
    {
        internal Vector3 size;

        public Bounds bounds { get { return new Bounds { size = size }; } }
    }

    public class Renderer : Component
    {
        public int sortingLayerID;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float time;
        public bool isPlaying;
        float level = 1;
        AudioClip paused;

        public float volume
        {
            get { return level; }
            set { level = System.Math.Clamp(value, 0f, 1f); }
        }

        // Goes on where Pause left the clip; otherwise starts it at 0.
        public void Play()
        {
            if (paused != clip)
                time = 0;
            paused = null;
            isPlaying = true;
            if (level > 0)
                System.Console.WriteLine("[sound] " + gameObject.name + " plays " + clip.name);
        }

        public void Pause()
        {
            isPlaying = false;
            paused = clip;
        }

        void Update()
        {
            if (!isPlaying)
                return;
            time += Time.deltaTime;
            if (time >= clip.length)
            {
                time = loop ? time - clip.length : clip.length;
                isPlaying = loop;
            }
        }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
        public float startLifetime;
        /// <summary>
        /// Particles here never age, move or die unless the game sets them with SetParticles,
        /// unlike the engine, which simulates them each frame.
        /// </summary>
        Particle[] particles = new Particle[0];

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public struct Particle
        {
            public Vector3 position;
            public float lifetime, startLifetime, size, rotation;
        }

        /// <summary>
        /// New particles sit at the origin with zero size and rotation, where the engine places and
        /// sizes them by the system's settings.
        /// </summary>
        public void Emit(int count)
        {
            Particle[] more = new Particle[particles.Length + count];
            particles.CopyTo(more, 0);
            for (int i = particles.Length; i < more.Length; i++)
                more[i].lifetime = more[i].startLifetime = startLifetime;
            particles = more;
        }

        public int GetParticles(Particle[] into)
        {
            int count = System.Math.Min(into.Length, particles.Length);
            System.Array.Copy(particles, into, count);
            return count;
        }

        public void SetParticles(Particle[] from, int size)
        {
            particles = new Particle[size];
            System.Array.Copy(from, particles, size);
        }
    }
}

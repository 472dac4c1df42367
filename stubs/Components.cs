// A stand-in for the Unity engine's components and assets, written from the calls in src/. It draws
// and plays nothing: each keeps what the scripts set on it, to be read back.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class ParticleSystem : Component {
        public struct Particle {
            public Vector3 position;
            public Color color;
            public float size;
        }

        private Particle[] particles = new Particle[0];

        public void SetParticles(Particle[] particles, int size) {
            this.particles = new Particle[size];
            Array.Copy(particles, this.particles, size);
        }

        public int particleCount { get { return particles.Length; } }

        public int GetParticles(Particle[] particles) {
            int count = Math.Min(particles.Length, this.particles.Length);
            Array.Copy(this.particles, particles, count);
            return count;
        }
    }

    public class Renderer : Component {
        public bool enabled = true;
        public Material material;
    }

    public class LineRenderer : Renderer {
        private Vector3[] positions = new Vector3[0];
        public Color startColor, endColor;

        public void SetVertexCount(int count) {
            Array.Resize(ref positions, count);
        }

        public void SetColors(Color start, Color end) {
            startColor = start;
            endColor = end;
        }

        public void SetPosition(int index, Vector3 position) {
            positions[index] = position;
        }

        public int positionCount { get { return positions.Length; } }

        public Vector3 GetPosition(int index) {
            return positions[index];
        }
    }

    public class Shader : Object {
        public static Shader Find(string name) {
            // Any name gives a new Shader here, whereas Unity gives null for a shader it cannot
            // find.
            return new Shader { name = name };
        }
    }

    public class Material : Object {
        public Shader shader;

        public Material(Shader shader) {
            this.shader = shader;
        }
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        //The clips played, in order.
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play() {
            if (enabled) played.Add(clip);
        }

        public void PlayOneShot(AudioClip clip) {
            if (enabled) played.Add(clip);
        }
    }

    public class Animation : Behaviour {
    }

    public class Texture2D : Object {
    }

    public class GUITexture : Behaviour {
        public Texture2D texture;
    }

    public class Rigidbody : Component {
        public float drag;
        //The sum of the forces added.
        public Vector3 force;

        /// <summary>
        /// Only sums the force; unlike Unity, nothing moves, so a body stays where it was placed.
        /// </summary>
        public void AddForce(Vector3 force) {
            this.force = this.force + force;
        }
    }

    public class Collider : Component {
    }
}

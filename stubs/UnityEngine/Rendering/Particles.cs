// Stand-in for UnityEngine's particle systems (Unity engine replacement): ParticleSystem and the legacy
// ParticleEmitter/Particle. Nothing is drawn. A ParticleSystem's settings are art, so it plays once with Unity's
// default timings: isPlaying is true for duration + start lifetime (5 s + 5 s of game time) after Play, or until Stop.
// A ParticleEmitter keeps a real array of particles.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        const float Duration = 5f, StartLifetime = 5f;
        bool playing;
        float playedAt;

        public bool isPlaying { get { return playing && Time.time < playedAt + Duration + StartLifetime; } }

        public void Play()
        {
            if (isPlaying) return;
            playing = true;
            playedAt = Time.time;
        }

        public void Stop() { playing = false; }
    }

    public struct Particle
    {
        public Vector3 position { get; set; }
        public Color color { get; set; }
        public float energy { get; set; }
    }

    public sealed class ParticleEmitter : Component
    {
        Particle[] live;
        Particle[] Live { get { return live ?? (live = new Particle[0]); } }

        /// <summary>Whether the emitter emits on its own each frame (it does not here: nothing is simulated).</summary>
        public bool emit { get { return emitFlag; } set { emitFlag = value; } }
        [SerializeField] bool emitFlag = true;

        /// <summary>A copy of the live particles; setting writes them back (the array's length decides how many live).</summary>
        public Particle[] particles
        {
            get { return (Particle[])Live.Clone(); }
            set { live = value == null ? new Particle[0] : (Particle[])value.Clone(); }
        }

        /// <summary>Removes every live particle.</summary>
        public void ClearParticles() { live = new Particle[0]; }

        /// <summary>Adds count particles at the emitter, white, with one second of energy.</summary>
        public void Emit(int count)
        {
            if (count <= 0) return;
            Particle[] old = Live;
            var next = new Particle[old.Length + count];
            Array.Copy(old, next, old.Length);
            for (int i = old.Length; i < next.Length; i++)
                next[i] = new Particle { position = transform.position, color = Color.white, energy = 1f };
            live = next;
        }
    }
}

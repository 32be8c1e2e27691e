// Stand-in for UnityEngine's audio (Unity engine replacement): AudioClip, AudioSource, AudioListener. No sound is
// made. An AudioSource plays in real (unscaled) time: isPlaying is true after Play until the clip's length (divided
// by the pitch) has passed, or for as long as it loops, and while a PlayOneShot clip lasts; a clip whose art is
// missing has length 0.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }
        public float length { get; internal set; }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip clipRef;
        [SerializeField] float volumeValue = 1f;
        [SerializeField] float pitchValue = 1f;
        [SerializeField] bool loopFlag;
        [SerializeField] bool muteFlag;
        [SerializeField] bool playOnAwakeFlag = true;
        [SerializeField] float spatialBlendValue;
        [SerializeField] float minDistanceValue = 1f;
        [SerializeField] float maxDistanceValue = 500f;

        bool playing;
        float playStarted;
        float oneShotEnd = float.NegativeInfinity;

        public AudioClip clip { get { return clipRef; } set { clipRef = value; } }
        public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
        public float pitch { get { return pitchValue; } set { pitchValue = Mathf.Clamp(value, -3f, 3f); } }
        public bool loop { get { return loopFlag; } set { loopFlag = value; } }
        public bool mute { get { return muteFlag; } set { muteFlag = value; } }
        public bool playOnAwake { get { return playOnAwakeFlag; } set { playOnAwakeFlag = value; } }
        public float spatialBlend { get { return spatialBlendValue; } set { spatialBlendValue = Mathf.Clamp01(value); } }
        public float minDistance { get { return minDistanceValue; } set { minDistanceValue = Math.Max(0f, value); } }
        public float maxDistance { get { return maxDistanceValue; } set { maxDistanceValue = Math.Max(0f, value); } }

        static float Now { get { return Time.unscaledTime; } }

        static float Duration(AudioClip c, float pitch)
        {
            if (!c) return 0f;
            float p = Math.Abs(pitch);
            return p < 1e-4f ? float.PositiveInfinity : c.length / p;
        }

        public bool isPlaying
        {
            get
            {
                if (!isActiveAndEnabled) return false;
                if (playing && clipRef && (loopFlag || Now < playStarted + Duration(clipRef, pitchValue))) return true;
                return Now < oneShotEnd;
            }
        }

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            playing = clipRef;
            playStarted = Now;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        /// <summary>
        /// volumeScale is ignored, unlike Unity, which scales the one-shot's volume by it; here
        /// only the clip length and the source's pitch decide how long isPlaying stays true.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!clip || !isActiveAndEnabled) return;
            oneShotEnd = Math.Max(oneShotEnd, Now + Duration(clip, pitchValue));
        }

        public void Stop()
        {
            playing = false;
            oneShotEnd = float.NegativeInfinity;
        }
    }

    public sealed class AudioListener : Behaviour { }
}

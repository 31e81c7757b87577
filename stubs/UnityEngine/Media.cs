// Stand-in for Unity's assets and media components: Sprite, AudioClip, TextAsset, AnimationClip,
// AudioSource (playing writes the clip and volume), AudioListener and Animation (a clip's state
// runs over the frames at its speed).
namespace UnityEngine
{
    public sealed class Sprite : Object { }

    public sealed class AudioClip : Object { }

    public sealed class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public sealed class AnimationClip : Object
    {
        public float length;
    }

    public sealed class AudioListener : Behaviour { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            Host.Print("[Sound] " + clip + " volume " + volume + (loop ? " loop" : ""));
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Host.Print("[Sound] " + clip + " volume " + volume * volumeScale);
        }
    }

    public sealed class AnimationState
    {
        public float time;
        public float speed = 1f;
        public float length;

        public float normalizedTime
        {
            get { return length > 0 ? time / length : 0; }
            set { time = value * length; }
        }
    }

    public sealed class Animation : Behaviour
    {
        public AnimationClip clip;
        private AnimationState m_State;

        public bool isPlaying { get; private set; }

        public AnimationState this[string name]
        {
            get { return clip != null && clip.name == name ? m_State ?? (m_State = new AnimationState { length = clip.length }) : null; }
        }

        public bool Play()
        {
            if (clip == null) return false;
            isPlaying = this[clip.name] != null;
            return true;
        }

        /// <summary>A clip that runs past either end stops and goes back to its start.</summary>
        private void Update()
        {
            if (!isPlaying) return;
            m_State.time += Time.deltaTime * m_State.speed;
            if (m_State.time < 0 || m_State.time > m_State.length)
            {
                isPlaying = false;
                m_State.time = 0;
            }
        }
    }
}

/*
 * Base for voice services: the first subclass instance to wake becomes the static instance, later
 * ones destroy their GameObject, and subclasses supply the pause, resume and status members.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GameVoice
{
    [System.Serializable]
    public class SpeakStatusChangeEvent : UnityEvent<int[], SpeakStatus[]> { }

    public abstract class GameVoiceService : MonoBehaviour
    {
        public static GameVoiceService m_Instance = null;

        public static GameVoiceService instance
        {
            get { return m_Instance; }
        }

        /// <summary>
        /// Destroy takes effect at the end of the frame, so a subclass override that calls
        /// base.Awake still runs its own code on a duplicate.
        /// </summary>
        protected virtual void Awake()
        {
            if (m_Instance != null)
            {
                GameObject.Destroy(gameObject);
                return;
            }

            m_Instance = this;
        }

        public abstract void Pause();
        public abstract void Resume();
        public abstract bool initialized { get; }
        public abstract int microphoneInputLevel { get; }
    }
}

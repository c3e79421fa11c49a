/*
 * Keeps three pieces of state: m_Clip is non-null exactly while a recording runs, m_RecordFile is
 * where FinishRecording writes it, and m_Playing with m_PlayEndTime time a playback.
 * StartRecording must come before FinishRecording, which turns the clip into raw 16-bit samples on
 * disk. Playback does not decode the file; it waits as long as the file's byte count implies at
 * FREQUENCY, then calls back. Uploads and downloads go through UploadVoiceManager, and their
 * failures are only logged, so the success callbacks simply never run.
 */
using System.Collections;
using System.IO;
using GameMessages;
using UnityEngine;
using UnityEngine.Events;

namespace GameVoice
{
    // The voice message service the chat records, uploads, downloads and plays its voice messages through: the
    // device's microphone records into a file (16-bit samples), the file is uploaded as the game uploads its voices
    // (UploadVoiceManager) and known by its URL, downloaded back from there and played for its length.
    public class GameVoiceMessageService : GameVoiceService, IGameVoiceMessageService
    {
        /// <summary>
        /// Samples per second; at two bytes per sample, a second of recording is 16000 bytes, so a
        /// 32000-byte file counts as 2 seconds.
        /// </summary>
        private const int FREQUENCY = 8000;

        /// <summary>
        /// Seconds handed to Microphone.Start as the clip's length; with looping off, recording
        /// stops filling the clip at that length.
        /// </summary>
        public int m_MessageMaxLength = 60;

        private AudioClip m_Clip;
        private string m_RecordFile;
        private float m_PlayEndTime;
        private Coroutine m_Playing;

        /// <summary>
        /// Pausing ends any playback wait, so that playback's playSuccess is never called.
        /// </summary>
        public override void Pause()
        {
            StopPlayingRecord();
        }

        public override void Resume()
        {
        }

        public override bool initialized
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the peak absolute value of the last samples before the microphone's write
        /// position, at most 256 of them, scaled to 0..100; a peak of 0.5 gives 50, and it is 0
        /// when not recording or nothing is written yet.
        /// </summary>
        public override int microphoneInputLevel
        {
            get
            {
                int position = Microphone.GetPosition(null);
                if (m_Clip == null || position <= 0)
                {
                    return 0;
                }
                float[] samples = new float[Mathf.Min(position, 256)];
                // The offset is never negative, since the buffer is at most position samples long.
                m_Clip.GetData(samples, position - samples.Length);
                float level = 0f;
                for (int i = 0; i < samples.Length; i++)
                {
                    level = Mathf.Max(level, Mathf.Abs(samples[i]));
                }
                return (int)(level * 100);
            }
        }

        public string defaultRecordFile
        {
            get { return VoiceRecordingData.voiceDataPath + "record" + VoiceRecordingData.VOICE_DATA_EXT; }
        }

        public string defaultDownloadFile
        {
            get { return VoiceRecordingData.voiceDataPath + "download" + VoiceRecordingData.VOICE_DATA_EXT; }
        }

        public int messageMaxLength
        {
            get { return m_MessageMaxLength; }
        }

        public bool isPlaying
        {
            // True only while the wait coroutine exists and its end time has not passed.
            get { return m_Playing != null && Time.realtimeSinceStartup < m_PlayEndTime; }
        }

        public bool isRecording
        {
            get { return m_Clip != null; }
        }

        /// <summary>
        /// Returns false with no microphone or no clip; null selects the default device, and
        /// filePath is kept for FinishRecording.
        /// </summary>
        public bool StartRecording(string filePath)
        {
            if (Microphone.devices.Length == 0)
            {
                return false;
            }
            m_RecordFile = filePath;
            m_Clip = Microphone.Start(null, false, m_MessageMaxLength, FREQUENCY);
            return m_Clip != null;
        }

        /// <summary>
        /// Does nothing when not recording; otherwise reads the samples recorded so far, ends the
        /// microphone, writes the file and reports its length in whole seconds.
        /// </summary>
        public void FinishRecording(UnityAction<uint> finishSuccess = null)
        {
            if (m_Clip == null)
            {
                return;
            }
            float[] samples = new float[Microphone.GetPosition(null)];
            m_Clip.GetData(samples, 0);
            Microphone.End(null);
            m_Clip = null;

            // Two bytes per sample, the layout StartPlayingRecord and StartUploadingRecord divide
            // by when they compute seconds.
            byte[] data = new byte[samples.Length * 2];
            for (int i = 0; i < samples.Length; i++)
            {
                // Clamps to -1..1 and scales to 16-bit, so 0.5 becomes 16383, stored low byte
                // first.
                short sample = (short)(Mathf.Clamp(samples[i], -1f, 1f) * short.MaxValue);
                data[i * 2] = (byte)sample;
                data[i * 2 + 1] = (byte)(sample >> 8);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(m_RecordFile));
            File.WriteAllBytes(m_RecordFile, data);

            if (finishSuccess != null)
            {
                // Rounds up: 8000 samples give 1 second, 8001 give 2.
                finishSuccess((uint)Mathf.CeilToInt((float)samples.Length / FREQUENCY));
            }
        }

        /// <summary>
        /// Length is bytes / 16000, so a 48000-byte file waits 3 seconds; a missing file gives 0
        /// seconds and playSuccess runs at once.
        /// </summary>
        public void StartPlayingRecord(string filePath, UnityAction playSuccess)
        {
            StopPlayingRecord();
            float seconds = File.Exists(filePath) ? new FileInfo(filePath).Length / (2f * FREQUENCY) : 0f;
            m_PlayEndTime = Time.realtimeSinceStartup + seconds;
            m_Playing = StartCoroutine(Play(playSuccess));
        }

        /// <summary>
        /// Checks the end time once a frame, clears m_Playing, then calls playSuccess;
        /// StopPlayingRecord ends it before that callback.
        /// </summary>
        private IEnumerator Play(UnityAction playSuccess)
        {
            while (Time.realtimeSinceStartup < m_PlayEndTime)
            {
                yield return null;
            }
            m_Playing = null;
            if (playSuccess != null)
            {
                playSuccess();
            }
        }

        public void StopPlayingRecord()
        {
            if (m_Playing != null)
            {
                StopCoroutine(m_Playing);
                m_Playing = null;
            }
        }

        /// <summary>
        /// Sends the duration in seconds computed as in playback; on success the callback gets the
        /// upload URL and the local path.
        /// </summary>
        public void StartUploadingRecord(string filePath, UnityAction<string, string> uploadSuccess)
        {
            byte[] data = File.ReadAllBytes(filePath);
            UploadVoiceManager.Inst.UploadVoice(data.Length / (2f * FREQUENCY), data, AudioTypes.Chat, delegate (AudioUploadInfo info)
            {
                uploadSuccess(info.uploadUrl, filePath);
            }, delegate
            {
                Debugger.LogWarning("Voice message upload failed");
            });
        }

        /// <summary>
        /// Saves the downloaded bytes to filePath, creating its folder, then hands that path to
        /// downloadSuccess.
        /// </summary>
        public void StartDownloadingRecord(string fileID, string filePath, UnityAction<string> downloadSuccess)
        {
            UploadVoiceManager.Inst.DownloadVoice(fileID, delegate (byte[] data)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                File.WriteAllBytes(filePath, data);
                downloadSuccess(filePath);
            }, delegate
            {
                Debugger.LogWarning("Voice message download failed");
            });
        }

        // No speech recognition here: a voice message's text is empty.
        public void StartTranslatingRecord(string fileID, UnityAction<string> translateSuccess)
        {
            translateSuccess(string.Empty);
        }
    }
}

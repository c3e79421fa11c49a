/*
 * Records a short clip from the default microphone, turns it into compressed 16-bit sample bytes,
 * and plays such bytes back through this object's AudioSource. StartRecord checks the device and
 * permission, pauses background music and starts the TimeDown coroutine, which opens the
 * microphone and ticks once per second until StopRecord hands the data to the success callback.
 * PlayRecord decompresses when asked, rebuilds a mono clip at the recorder's sample rate and plays
 * it in a coroutine, while a static field tracks which recorder played last. Background music is
 * paused around recording and playback and resumed on stop, cancel and disable.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(AudioSource))]
public class SoundRecoder : MonoBehaviour
{
    //最多录制时间
    public int m_RecordTimeSec = 5;

    //采样率
    public RecordQuality m_RecordQuality = RecordQuality.Normal;

    //录音结束事件
    public UnityEvent onRecordStop;

    //播放结束事件
    public UnityEvent onPlayStop;

    //倒数事件
    public UnityEvent onRecordCountDown;

    //取消录音事件
    public UnityEvent onRecordCancel;

    //是否进行声音放大
    public bool m_IsSoundAmplification = true;

    /// <summary>
    /// This is the last recorder to start playback. When PlayRecord runs on another recorder, that
    /// recorder calls this one's OnStopPlaying callback before taking over.
    /// </summary>
    public static SoundRecoder m_PlayingRecoder = null;

    /// <summary>
    /// The RecordQuality values are used directly as the sample rate in hertz.
    /// </summary>
    public int SampleRate { get { return (int)m_RecordQuality; } }

    public float Volume
    {
        get
        {
            if (UnityEngine.Microphone.IsRecording(null))
            {
                // Returns the peak of the latest 1024 samples before the microphone's write
                // position, taking the largest signed value rather than the largest magnitude.
                // Until more than 1025 samples exist (about 0.19 s at 5512 Hz), it returns 0.
                int sampleCount = 1024;
                if (m_VolumeSamples == null)
                {
                    m_VolumeSamples = new float[sampleCount];
                }
                for (int i = 0; i < sampleCount; ++i)
                {
                    m_VolumeSamples[i] = 0;
                }
                int micPosition = UnityEngine.Microphone.GetPosition(null) - (sampleCount + 1);
                if (micPosition < 0)
                {
                    return 0;
                }
                m_AudioClip.GetData(m_VolumeSamples, micPosition);
                float maxVolume = 0;
                for (int i = 0; i < sampleCount; ++i)
                {
                    float volume = m_VolumeSamples[i];
                    if (maxVolume < volume)
                        maxVolume = volume;
                }
                    
                return maxVolume;
            }
            return 0;
        }
    }

    private AudioClip m_AudioClip;
    private float[] m_VolumeSamples;
    private int m_RecordSecCount = 0;


    //播放结束回调
    public Delegates.VoidCallback OnPlayEnd;

    public Delegates.VoidCallback OnStopPlaying;


    Delegates.ObjectCallback2<byte[], float> OnRecordSuccess;
    Delegates.VoidCallback OnRecordFailure;

    /// <summary>
    /// Shows a tip and returns false when no microphone device exists or audio permission has not
    /// been granted.
    /// </summary>
    public bool OnCheckPrepareForRecord()
    {
        if (UnityEngine.Microphone.devices.Length == 0)
        {
            UILobby.Current.ShowTips(Localization.MicrophoneNotAvailble);
            return false;
        }
        if (PermissionListener.Instance.AudioPermissionGranted == false)
        {
            UILobby.Current.ShowTips(Localization.TipsAudioPermissionNeed);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Background music is resumed whenever the recorder is disabled, which covers a recording or
    /// playback that is cut short.
    /// </summary>
    void OnDisable()
    {
        if (BGMCtrl.Inst != null)
        {
            if (BGMCtrl.Inst.IsPlaying)
            {
                BGMCtrl.Inst.Pause(false);
            }
        }
    }
    
    /// <summary>
    /// 开始录音
    /// </summary>
    public void StartRecord(Delegates.ObjectCallback2<byte[], float> onSuccess = null, Delegates.VoidCallback onFailure = null)
    {
        // The callbacks are stored before the checks, so a failed check reports through the new
        // failure callback. The countdown length is m_RecordTimeSec, the same value used as the
        // microphone clip length.
        OnRecordSuccess = onSuccess;
        OnRecordFailure = onFailure;
        if (OnCheckPrepareForRecord() == false)
        {
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("无法录音");
            }
            if (OnRecordFailure != null)
            {
                OnRecordFailure();
            }
            return;
        }
        if (Debugger.IsNormalLevel)
        {
            Debugger.Log("StartRecord " + m_RecordTimeSec);
        }
        m_RecordSecCount = 0;
        if (BGMCtrl.Inst != null)
        {
            if (BGMCtrl.Inst.IsPlaying)
            {
                BGMCtrl.Inst.Pause(true);
            }
        }
        StartCoroutine(TimeDown(m_RecordTimeSec));
    }

    /// <summary>
    /// Ends the microphone and fires the cancel event and the failure callback. A running TimeDown
    /// coroutine is not stopped here; on its next tick it sees IsRecording false and quits.
    /// </summary>
    public void CancelRecord()
    {
        Debugger.Log("CancelRecord");
        UnityEngine.Microphone.End(null);
        if (null != onRecordCancel)
        {
            onRecordCancel.Invoke();
        }
        if (OnRecordFailure != null)
        {
            OnRecordFailure();
        }
        if (BGMCtrl.Inst != null)
        {
            if (BGMCtrl.Inst.IsPlaying)
            {
                BGMCtrl.Inst.Pause(false);
            }
        }
    }

    /// <summary>
    /// 停止录音
    /// </summary>
    public void StopRecord()
    {
        Debugger.Log("StopRecord");
        // The clip is read before Microphone.End, and amplification is always applied here
        // whatever m_IsSoundAmplification says. The success callback gets the compressed bytes
        // along with the seconds counted so far.
        byte[] data = AudioClip2Byte(ref m_AudioClip, true);
        data = CompressAudioClipData(data);
        UnityEngine.Microphone.End(null);
        if (OnRecordSuccess != null)
        {
            OnRecordSuccess(data, this.m_RecordSecCount);
        }
        onRecordStop.Invoke();
        if (BGMCtrl.Inst != null)
        {
            if (BGMCtrl.Inst.IsPlaying)
            {
                BGMCtrl.Inst.Pause(false);
            }
        }
    }


    /// <summary>
    /// 将AudioClip转为byte数组
    /// </summary>
    /// <param name="clip"></param>
    /// <returns></returns>
    public static byte[] AudioClip2Byte(ref AudioClip clip, bool isSoundAmplification)
    {
        if (clip == null)
        {
            Debugger.Log("m_AudioClip is null");
            return null;
        }
        float[] f = new float[clip.samples];
        clip.GetData(f, 0);


        //声音放大
        if (isSoundAmplification)
        {
            float maxVolume = 0f;
            for (int i = 0; i < f.Length; i++)
            {
                if (Mathf.Abs(f[i]) > maxVolume)
                {
                    maxVolume = Mathf.Abs(f[i]);
                }
            }

            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("max volume:" + maxVolume);
            }

            // Samples are normalised to full scale, so a peak of 0.25 gives a scale of 4.
            // Recordings whose peak is 0.001 or less are left unscaled, which also avoids dividing
            // by zero.
            if (maxVolume > 0.001)
            {
                float scale = 1.0f / maxVolume;

                if (Debugger.IsNormalLevel)
                {
                    Debugger.Log("SoundAmplification scale:" + scale);
                }

                for (int i = 0; i < f.Length; i++)
                {
                    f[i] = scale * f[i];
                }
            }
        }


        // Each sample takes two bytes: a value in -1..1 is multiplied by 32767 and truncated to a
        // short, so 0.5 becomes 16383. BitConverter writes the bytes in the machine's byte order,
        // and Byte2AudioClip reads them back the same way.
        byte[] bs = new byte[f.Length * 2];
        //Int16转换为byte
        int rescaleFactor = 32767;

        for (int i = 0; i < f.Length; i++)
        {
            short te = (short)(f[i] * rescaleFactor);
            byte[] bLittle = BitConverter.GetBytes(te);
            bs[i * 2] = bLittle[0];
            bs[i * 2 + 1] = bLittle[1];
        }


        // This is reached only with an empty clip, which yields an empty array, so null is
        // returned.
        if (bs == null || bs.Length <= 0)
        {
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("GetClipData intData is null");
            }
            return null;
        }

        return bs;

    }

    /// <summary>
    /// 将byte数组转换为AudioClip
    /// </summary>
    /// <param name="bs"></param>
    /// <returns></returns>
    public static AudioClip Byte2AudioClip(byte[] bs, int SamplingRate)
    {
        //还原数据
        short[] res = new short[bs.Length / 2];

        // Any trailing odd byte is ignored. Dividing by 32767 reverses the encoding, so 16383
        // comes back as about 0.49998.
        for (int i = 0; i < res.Length; i++)
        {
            res[i] = BitConverter.ToInt16(bs, i * 2);
        }

        //Int16转换为Float
        float[] f = new float[res.Length];
        int rescaleFactor = 32767;
        for (int i = 0; i < res.Length; i++)
        {
            f[i] = (float)res[i] / rescaleFactor;
        }

        //f[i]和m_AudioClip.samples是一样的
        AudioClip audioClip = AudioClip.Create("playRecordClip", res.Length, 1, SamplingRate, false);
        // The clip is mono at the given rate, so the rate must match the recording or playback
        // speed and pitch will shift. At 5512 Hz, 55120 bytes make 27560 samples, which is five
        // seconds.
        audioClip.SetData(f, 0);


        return audioClip;
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator TimeDown(int totalTime)
    {
        // Background music paused by StartRecord gets 0.3 s before the microphone opens.
        if (BGMCtrl.Inst != null)
        {
            if (BGMCtrl.Inst.IsPlaying)
            {
                yield return Yielders.GetWaitForSeconds(0.3f);
            }
        }
        // Opens a non-looping clip of m_RecordTimeSec seconds. An exception or a null clip fails
        // the recording.
        try
        {
        m_AudioClip = UnityEngine.Microphone.Start(null, false, m_RecordTimeSec, (int)m_RecordQuality);
        }
        catch (Exception)
        {
            m_AudioClip = null;
        }
        if (m_AudioClip == null)
        {
            if (OnRecordFailure != null)
            {
                OnRecordFailure();
            }
            CancelRecord();
            yield break;
        }
        //主动录音
        while (UnityEngine.Microphone.GetPosition(null) <= 0)
        {
            // Waits frame by frame until the microphone has written its first sample, so the count
            // starts with real recording.
            yield return Yielders.EndOfFrame;
        }
        m_RecordSecCount = 0;
        // The counter rises at the start of each second, so with 5 seconds it reads 1 during the
        // first second and the loop ends after five waits. If the microphone stops early, for
        // instance after CancelRecord, the coroutine ends without calling StopRecord.
        while (m_RecordSecCount < totalTime)
        {
            m_RecordSecCount += 1;
            if (UnityEngine.Microphone.IsRecording(null) == false)
            {
                Debug.Log("IsRecording false");
                yield break;
            }
            onRecordCountDown.Invoke();
            yield return Yielders.GetWaitForSeconds(1);
        }
        // Fires the final countdown event, after which StopRecord delivers the data.
        if (m_RecordSecCount >= totalTime)
        {
            //倒数结束
            onRecordCountDown.Invoke();
            StopRecord();
        }
    }

    Coroutine m_C;


    /// <summary>
    /// 播放录音
    /// </summary>
    public void PlayRecord(byte[] data, bool IsCompressed = false,  Delegates.VoidCallback onPlayEnd = null,
        Delegates.VoidCallback onStopPlaying = null,  float timeSec = 0)
    {
        // Only the previous recorder's callback is called; its AudioSource is not stopped here.
        if (m_PlayingRecoder != null)
        {
            if (m_PlayingRecoder != this)
            {
                if (m_PlayingRecoder.OnStopPlaying != null)
                {
                    m_PlayingRecoder.OnStopPlaying();
                }
            }
        }
        m_PlayingRecoder = this;

        OnPlayEnd = onPlayEnd;
        OnStopPlaying = onStopPlaying;

        // Compressed data is expected to be QuickLZ output of the kind CompressAudioClipData
        // produces.
        if (IsCompressed == false)
        {
            m_C = StartCoroutine(CoroutinePlayRecord(data, timeSec));
        }
        else
        {
            byte[] decompresseData = QuickLZ.decompress(data);
            m_C = StartCoroutine(CoroutinePlayRecord(decompresseData, timeSec));
        }

    }

    IEnumerator CoroutinePlayRecord(byte[] data, float timeSec)
    {
        if (BGMCtrl.Inst != null)
        {
            if (BGMCtrl.Inst.IsPlaying)
            {
                BGMCtrl.Inst.Pause(true);
            }
        }
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.clip = Byte2AudioClip(data, (int)m_RecordQuality);
        audioSource.mute = false;
        audioSource.Play();

        // Waits for the clip length, or for timeSec when that is non-zero. onPlayStop and
        // OnPlayEnd fire only after this wait.
        yield return Yielders.GetWaitForSeconds(timeSec == 0 ? audioSource.clip.length : timeSec);

        onPlayStop.Invoke();
        if (OnPlayEnd != null)
        {
            OnPlayEnd();
        }
        if (BGMCtrl.Inst != null)
        {
            if (BGMCtrl.Inst.IsPlaying)
            {
                BGMCtrl.Inst.Pause(false);
            }
        }
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    public void StopPlaying()
    {
        // Stopping the coroutine keeps onPlayStop and OnPlayEnd from firing; OnStopPlaying fires
        // instead.
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.Stop();

        if (OnStopPlaying != null)
        {
            OnStopPlaying();
        }
        StopCoroutine(m_C);
        if (BGMCtrl.Inst != null)
        {
            if (BGMCtrl.Inst.IsPlaying)
            {
                BGMCtrl.Inst.Pause(false);
            }
        }
        
    }

    /// <summary>
    /// 静音
    /// </summary>
    /// <param name="flag"></param>
    public void SetMute(bool flag)
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.mute = flag;
    }

    /// <summary>
    /// 获得录音剩余时间
    /// </summary>
    /// <returns></returns>
    public int GetRemainTime()
    {
        // The seconds counted come from TimeDown, so with 5 seconds this reads 4 during the first
        // second and 0 after the last tick.
        return m_RecordTimeSec - m_RecordSecCount;
    }

    /// <summary>
    /// 获取录音时长
    /// </summary>
    /// <returns></returns>
    public int GetRecordTimeSec()
    {
        return m_RecordTimeSec;
    }

    /// <summary>
    /// 获取录音内容
    /// </summary>
    /// <returns></returns>
    public byte[] GetClipData()
    {
        // Follows the m_IsSoundAmplification setting and returns raw, uncompressed bytes, unlike
        // StopRecord.
        return AudioClip2Byte(ref m_AudioClip, m_IsSoundAmplification);
    }

    /// <summary>
    /// 压缩录音内容
    /// </summary>
    /// <returns></returns>
    public byte[] CompressAudioClipData(byte[] bs)
    {
        if (bs == null || bs.Length == 0)
        {
            if (Debugger.IsNormalLevel)
            {
                Debugger.Log("bs is mull");
            }
            return null;
        }
        // Uses QuickLZ at level 3; PlayRecord with IsCompressed set to true reverses it.
        byte[] data_compressed = QuickLZ.compress(bs, 3);

        if (Debugger.IsNormalLevel)
        {
            Debugger.Log("bs len:" + bs.Length + ",bs_compressed len:" + data_compressed.Length);
        }

        return data_compressed;
    }

    /// <summary>
    /// 获取音频长度
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public float GetAudioClipLength(byte[] data, int samplingRate)
    {
        // Expects uncompressed bytes. The length is samples divided by rate, so 27560 samples at
        // 5512 Hz give 5 seconds.
        AudioClip clip = Byte2AudioClip(data, samplingRate);
        return clip.length;
    }

    /// <summary>
    /// A higher rate gives more bytes per second of recording, at two bytes per sample.
    /// </summary>
    public enum RecordQuality
    {
        Normal = 5512, //5k质量
        Hight = 11024,//11k质量
        Nice = 22050 //22k质量
    }
}

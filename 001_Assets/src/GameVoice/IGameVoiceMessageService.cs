/*
 * Defines a recorded voice message service: record to a file, finish with a duration callback,
 * upload to get a file ID, then download by ID, play, or translate. Results come back through
 * callbacks, not return values.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GameVoice{
    public interface IGameVoiceMessageService{
        //初始化状态

        bool initialized { get; }


        //麦克风输入的音量
        int microphoneInputLevel { get; }

        //默认录制文件名
        string defaultRecordFile { get; }

        //默认下载文件名
        string defaultDownloadFile { get; }

        //录制最大长度
        int messageMaxLength { get; }

        //是否正在播放
        bool isPlaying { get; }

        //是否正在录制
        bool isRecording { get; }

        //开始录制
        bool StartRecording(string filePath);

        //结束录制
        //录制时长
        void FinishRecording(UnityAction<uint> finishSuccess = null);

        //开始播放录制语音

        void StartPlayingRecord(string filePath, UnityAction playSuccess);
        //停止播放录制语音
        void StopPlayingRecord();

        //开始上传录制语音
        //文件id
        void StartUploadingRecord(string filePath, UnityAction<string,string> uploadSuccess);

        //开始下载录制语音
        //下载路径
        void StartDownloadingRecord(string fileID, string filePath, UnityAction<string> downloadSuccess);

        /// <summary>
        /// Works from the file ID returned by an upload rather than a local path, and delivers its
        /// string result to translateSuccess.
        /// </summary>
        void StartTranslatingRecord(string fileID, UnityAction<string> translateSuccess);
    }
}

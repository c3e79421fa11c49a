/*
 * Defines the contract for live voice in a named room: join or leave, start or finish speaking,
 * listen to everyone or one member, and report speaking status changes.
 */
using Facebook.Unity;
using UnityEngine;

namespace GameVoice{
    public interface IGameRealtimeVoiceService{
        bool isListening { get; }
        SpeakStatusChangeEvent speakStatusChanged { get; }

        void JoinRoom(string roomName);
        void LeaveRoom();
        void StartSpeaking();
        void FinishSpeaking();
        void StartListening();
        void StopListening();
        void StartListening(int memberID);
        void StopListening(int memberID);
    }

    public enum SpeakStatus{
        Stop,
        Begin,
        Resume
    }
}

// Stand-in for the Unity engine: marker file, grown by the engine issues.
namespace UnityEngine { }

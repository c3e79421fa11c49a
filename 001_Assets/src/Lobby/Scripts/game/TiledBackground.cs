using UnityEngine;

// The in-game scene's tiled ground (InGameScene.m_Background): drawn by the engine, nothing to do here.
public class TiledBackground : MonoBehaviour
{
}

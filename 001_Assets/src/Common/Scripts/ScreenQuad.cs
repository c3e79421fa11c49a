/*
 * After its camera renders, copies m_Texture to the screen by blitting to a null target.
 */
using UnityEngine;

/// <summary>
/// 在渲染结尾将自身设置为纹理输出
/// 需要保证其摄像机渲染层次高于当前渲染的摄像机
/// </summary>
[RequireComponent(typeof(Camera))]
public class ScreenQuad : MonoBehaviour
{
    public Texture m_Texture;

    private void OnPostRender()
    {
        Graphics.Blit(m_Texture, null);
    }
}

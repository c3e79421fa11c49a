/*
 * Pools RenderTextures by width, height and depth so released ones are handed out again instead of
 * new ones being created. Acquire takes from the matching queue or creates a texture, and Release
 * puts one back without destroying it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class RenderTextureCache
{
    private static Dictionary<UInt64, Queue<RenderTexture>> m_Pool = new Dictionary<UInt64, Queue<RenderTexture>>();

    public static RenderTexture Acquire(int width, int height, int depth = 0)
    {
        UInt64 key = GetKey(width, height, depth);
        Queue<RenderTexture> pool;
        if(m_Pool.TryGetValue(key,out pool))
        {
            if (pool.Count > 0)
                return pool.Dequeue();
        }

        return new RenderTexture(width, height, depth);
    }

    public static void Release(RenderTexture tex)
    {
        if (tex == null)
        {
            return;
        }

        UInt64 key = GetKey(tex.width, tex.height, tex.depth);
        Queue<RenderTexture> pool;
        if (m_Pool.TryGetValue(key, out pool))
        {
            pool.Enqueue(tex);
        }
        else
        {
            pool = new Queue<RenderTexture>();  
            pool.Enqueue(tex);
            m_Pool.Add(key, pool);
        }
    }

    /// <summary>
    /// Packs width into bits 0–15, height into bits 16–31 and depth into bits 32–39; 1920x1080 with
    /// depth 24 gives 103149995904. Larger values are masked and can share a key.
    /// </summary>
    private static UInt64 GetKey(int width, int height, int depth)
    {
        UInt64 state = 0;
        state |= (UInt64)width & 0xffff;
        state |= ((UInt64)height & 0xffff) << 16;
        state |= ((UInt64)depth & 0xff) << 32;
        return state;
    }
}

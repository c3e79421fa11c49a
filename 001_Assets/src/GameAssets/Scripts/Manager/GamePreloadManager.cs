/*
 * Caches HTTP responses ahead of use and serves them later. Preload sends a request without
 * waiting. When the reply arrives, it stores the reply under the id that PackMessageWWWForm
 * reports for that request, together with its arrival time, lifetime and allowed use count.
 * GetPreloadedResponse packs the request the same way to find the entry. It drops the entry if it
 * has expired or is used up; otherwise it hands the cached response to the caller's callback and
 * uses up one count. The singleton is created on first access and survives scene loads.
 */
using System;
using System.Collections.Generic;
using GameMessages;
using UnityEngine;

/// <summary>
/// Game预加载管理器 用于Http请求预加载
/// </summary>
public class GamePreloadManager : MonoBehaviour
{
    /// <summary>
    /// One cache entry: the response, its arrival time in UtcTimeStamp.Now units, its lifetime and
    /// its remaining uses.
    /// </summary>
    class PreLoadResponse
    {
        public HttpResponseBase response;
        public int time;
        public float liveTime;
        public int useCount;

        /// <summary>
        /// 时间是否已过(存活时间已到)
        /// </summary>
        public bool OutOfTime
        {
            // The comparison is strict, so with time 1000 and liveTime 10 the entry still works at
            // Now 1010 and expires at 1011.
            get { return (time + liveTime) < UtcTimeStamp.Now; }
        }

        /// <summary>
        /// 使用次数是否为0
        /// </summary>
        public bool OutOfCount
        {
            // Also true for a negative count, such as when Preload is given useCount 0 or less.
            get { return useCount <= 0; }
        }

        public override string ToString()
        {
            return JsonUtility.ToJson(this);
        }
    }
    private static GamePreloadManager inst = null;

    /// <summary>
    /// A later preload that yields the same id replaces the earlier entry. Stale entries stay here
    /// until a lookup for their id removes them.
    /// </summary>
    private Dictionary<int, PreLoadResponse> m_PreladCache = new Dictionary<int, PreLoadResponse>();
    /// <summary>
    /// This one-element argument array is reused by every DynamicInvoke call, so it is overwritten
    /// on each use.
    /// </summary>
    private object[] m_DelegParams = new object[1];

    /// <summary>
    /// When this is true, Preload sends nothing and GetPreloadedResponse returns false; entries
    /// already cached are kept but not used.
    /// </summary>
    public bool DisablePreload { get; set; }

    public static GamePreloadManager Inst
    {
        get
        {
            if (inst == null)
            {
                GameObject go = new GameObject("GamePreloadManager");
                inst = go.AddComponent<GamePreloadManager>();
                DontDestroyOnLoad(go);
            }
            return inst;
        }
    }

    /// <summary>
    /// 请求预加载
    /// </summary>
    /// <typeparam name="TResponse"></typeparam>
    /// <param name="request"></param>
    /// <param name="liveTime">预加载存活时间（单位：秒）</param>
    /// <param name="useCount">预加载使用次数</param>
    public void Preload<TResponse>(HttpRequestBase<TResponse> request, float liveTime = 10, int useCount = 1)
        where TResponse : HttpResponseBase, new()
    {
        if (DisablePreload)
            return;

        // The reply is cached only when this callback runs. Any lookup made before the reply
        // arrives returns false.
        GameHttpManager.Inst.SendNoWait(
            request,
            (response) =>
            {
                ushort _id;
                LightNet.LightMessageEncoder.PackMessageWWWForm(request, out _id);
                PreLoadResponse preRes = new PreLoadResponse();
                preRes.liveTime = liveTime;
                // The lifetime counts from the reply's arrival, not from when the request was
                // sent.
                preRes.time = UtcTimeStamp.Now;
                preRes.response = response;
                preRes.useCount = useCount;
                m_PreladCache[_id] = preRes;
                if (Debugger.IsNormalLevel)
                    Debugger.Log("------------------------Preload Response " + _id);
            });
    }

    /// <summary>
    /// 获取预加载的响应
    /// </summary>
    /// <typeparam name="TResponse"></typeparam>
    /// <param name="request"></param>
    /// <param name="onResponse"></param>
    /// <param name="onSuccess"></param>
    /// <returns>是否预加载使用</returns>
    public bool GetPreloadedResponse<TResponse>(HttpRequestBase<TResponse> request, Delegates.ObjectCallback<TResponse> onResponse, Delegates.VoidCallback onSuccess)
        where TResponse : HttpResponseBase, new()
    {
        if (DisablePreload)
            return false;

        ushort _id;
        // The key must come from the same packing call that Preload uses, or cached replies would
        // never be found.
        LightNet.LightMessageEncoder.PackMessageWWWForm(request, out _id);
        if (m_PreladCache.ContainsKey(_id))
        {
            var _preRes = m_PreladCache[_id];
            // An expired or used-up entry is removed only here, when a caller asks for it.
            if (_preRes.OutOfTime || _preRes.OutOfCount)
            {
                m_PreladCache.Remove(_id);
                if (Debugger.IsNormalLevel)
                    Debugger.LogWarning("------------------------Preload Out of Use " + _id);
                return false;
            }
            else
            {
                var _del = onResponse as Delegate;
                // The callback is skipped when its target is a destroyed MonoBehaviour. Even then
                // onSuccess still runs and one use is still counted.
                if (_del != null && !CheckMonoBehaviourDestroy(_del.Target))
                {
                    m_DelegParams[0] = _preRes.response;
                    _del.DynamicInvoke(m_DelegParams);
                }
                if (onSuccess != null)
                    onSuccess();
                if (Debugger.IsNormalLevel)
                    Debugger.Log("------------------------Use Preload Response " + _id);
                // With the default useCount of 1, the count drops to 0, so the next lookup removes
                // the entry and returns false.
                _preRes.useCount--;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 检查该挂载的物体是否已被销毁
    /// </summary>
    /// <param name="target">境况的委托对象</param>
    private bool CheckMonoBehaviourDestroy(object target)
    {
        // A null target, as for a static method, counts as not destroyed.
        if (target == null)
            return false;
        if (!target.GetType().IsSubclassOf(typeof(MonoBehaviour)))
            return false;
        var _mono = target as MonoBehaviour;
        // Unity's overloaded == operator makes a destroyed MonoBehaviour compare equal to null.
        return _mono == null || _mono.gameObject == null;
    }
}

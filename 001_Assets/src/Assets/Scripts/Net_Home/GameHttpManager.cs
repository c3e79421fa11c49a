/*
 * Queues typed HTTP requests from game code and sends them one at a time from a single persistent
 * Unity object. It resolves each message's URL through GameMessageRoute and decodes replies with
 * JsonUtility. Send queues a RequestItem, and Update starts the SendRequest coroutine only while
 * m_Pending is false; when several items are waiting and DisableBatching is off, it folds them
 * into one HttpRequestBatching request. m_Pending stays true until the reply is handled or the
 * player answers an error dialog built by GetErrorMessage and ShowError, so later requests wait
 * behind an unresolved error. SendNoWait is a side path that skips the queue, m_Pending and all
 * dialogs.
 */
using Delegates;
using GameMessages;
using LightNet;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameHttpManager : MonoBehaviour
{
    /// <summary>
    /// The unit of queued work. The onSuccess and onFailure callbacks it invokes come from
    /// GameAsyncCallback, which is also the type Send returns it as. onResponse holds an
    /// ObjectCallback&lt;R&gt; as a plain object and is called through DynamicInvoke, while
    /// typeResponse tells ParseJson which R to build.
    /// </summary>
    class RequestItem : GameAsyncCallback
    {
        public object request;
        public object onResponse;
        public System.Type typeResponse;
        /// <summary>
        /// When false, failures skip ShowError: m_Pending is cleared and onFailure is called
        /// straight away.
        /// </summary>
        public bool reportErrors;
    }

    /// <summary>
    /// The scene loaded by OnRelogin; this object survives that load because Awake marked it
    /// DontDestroyOnLoad.
    /// </summary>
    public string m_ReloginScene;

    private Queue<RequestItem> m_RequestQueue = new Queue<RequestItem>();
    /// <summary>
    /// Kept so OnRetry can resend the same item after the re-login/retry dialog.
    /// </summary>
    private RequestItem m_LastRequest;
    /// <summary>
    /// Gate for the queue. Update sets it when it dispatches an item, and whichever path finishes
    /// that item clears it, including dialog button handlers. While an error dialog is open, no
    /// further queued request is sent.
    /// </summary>
    private bool m_Pending;

    private string m_URL;
    /// <summary>
    /// Static, so one timeout value applies to every WWWTimeOut wait in this class.
    /// </summary>
    public static float m_Timeout = 5;
    public float m_RouteValidTime = 600;
    private float m_LastRouteUpdateTime;
    /// <summary>
    /// Reused for every response. SendRequest resets its three flags before calling
    /// GetErrorMessage, which may swap in an entry from the error table instead.
    /// </summary>
    private ErrorInfo m_CacheErrorInfo = new ErrorInfo();
    /// <summary>
    /// Route entries whose Ping is still running; Update polls them and hands each finished one to
    /// GameMessageRoute.PingDone.
    /// </summary>
    private List<PingItem> m_PingList = new List<PingItem>();
    public static GameHttpManager Inst;
    /// <summary>
    /// A one-slot argument array shared by every DynamicInvoke call; the response is stored in slot
    /// 0 just before each invoke.
    /// </summary>
    private object[] m_DelegParams = new object[1];

    /// <summary>
    /// Keeps only the first instance: a later copy, such as one placed in a reloaded scene,
    /// destroys its own GameObject before it can register.
    /// </summary>
    void Awake()
    {
        if (Inst != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            return;
        }

        Inst = this;

        UnityEngine.Object.DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        // m_Pending is raised before batching, so the gate is already closed when Send, called
        // inside BatchRequests, enqueues again.
        if (m_RequestQueue.Count > 0 && !m_Pending)
        {
            m_Pending = true;
            // With two or more waiting items, BatchRequests drains the queue and Send enqueues a
            // single batch item, which the Dequeue below then sends. For example, three queued
            // requests become one HttpRequestBatching with three entries.
            if (m_RequestQueue.Count > 1 && !DisableBatching)
            {
                BatchRequests();
            }

            m_LastRequest = m_RequestQueue.Dequeue();
            StartCoroutine(SendRequest(m_LastRequest));
        }

        // The index advances only when nothing is removed, so the element that RemoveAt shifts
        // into slot i is still checked.
        for (int i = 0; i < m_PingList.Count; )
        {
            var item = m_PingList[i];
            if (item.ping.isDone)
            {
                GameMessageRoute.Inst.PingDone(item);
                m_PingList.RemoveAt(i);
            }
            else
            {
                ++i;
            }
        }
    }

    /// <summary>
    /// Replies are matched to callers by position: response.responses[i] pairs with requests[i], so
    /// the server's answers must come back in the order sent. Each entry carries the id registered
    /// for the request's runtime type plus its SimpleJson text; a type missing from MessageType2ID
    /// throws here.
    /// </summary>
    private void BatchRequests()
    {
        var batching = new HttpRequestBatching();
        batching.requests = new BatchedMsgInfo[m_RequestQueue.Count];
        var requests = new List<RequestItem>();
        while (m_RequestQueue.Count > 0)
        {
            RequestItem item = m_RequestQueue.Dequeue();
            var info = new BatchedMsgInfo();
            info.msg_id = LightMessageRegister.MessageType2ID[item.request.GetType()];
            info.msg = SimpleJson.SimpleJson.SerializeObject(item.request);
            batching.requests[requests.Count] = info;
            requests.Add(item);
        }

        Send(batching, delegate (HttpResponseBatching response)
        {
            try
            {
                // Unlike SendRequest, a failed entry gets no dialog. A parse failure or a nonzero
                // errorCode only calls that entry's onFailure, and the loop moves on to the next
                // entry.
                for (int i = 0; i < response.responses.Length; ++i)
                {
                    var json = response.responses[i];
                    HttpResponseBase httpResp = ParseJson(json, requests[i].typeResponse);
                    if (httpResp == null || httpResp.errorCode != 0)
                    {
                        if (requests[i].onFailure != null)
                        {
                            requests[i].onFailure();
                        }
                        continue;
                    }
                    var cb = requests[i].onResponse as System.Delegate;
                    // Skips the response callback when its target is a destroyed MonoBehaviour,
                    // but onSuccess still runs.
                    if (cb != null && !CheckMonoBehaviourDestroy(cb.Target))
                    {
                        m_DelegParams[0] = httpResp;
                        cb.DynamicInvoke(m_DelegParams);
                    }

                    if (requests[i].onSuccess != null)
                    {
                        requests[i].onSuccess();
                    }
                }
            }
            catch (Exception e)
            {
                // An exception from any callback abandons the remaining entries and offers only
                // re-login.
                UILobby.Current.ShowMessageBoxOK(Localization.ErrorUnknown, Localization.MsgBoxReLogin, Localization.MsgBoxTitle, new VoidCallback(OnRelogin), true);
                UnityEngine.Debug.LogException(e);
            }
        });
    }

    public string URL
    {
        get
        {
            return m_URL;
        }
        set
        {
            m_URL = value;
        }
    }

    /// <summary>
    /// When true, Update sends queued requests one by one even if several are waiting.
    /// </summary>
    public bool DisableBatching
    {
        get;
        set;
    }

    /// <summary>
    /// Returns null without queuing when the network is marked closed, or when GamePreloadManager
    /// reports it has handled the request; neither case calls onFailure here. Otherwise the item is
    /// queued for a later Update and returned.
    /// </summary>
    public GameAsyncCallback Send<R>(HttpRequestBase<R> requset, Delegates.ObjectCallback<R> onResponse, Delegates.VoidCallback onSuccess = null, Delegates.VoidCallback onFailure = null , bool reportErrors = true, bool showLoading = true) where R: HttpResponseBase, new()
    {
        if (OfflineManager.Inst.IsCloseNetWork)
        {
			return null; 
		}  

		if (GamePreloadManager.Inst.GetPreloadedResponse<R>(requset, onResponse, onSuccess))
        {
			return null;
		}

        RequestItem item = new RequestItem();
        item.request = requset;
        item.onResponse = onResponse;
        item.typeResponse = typeof(R);
        item.onSuccess = onSuccess;
        item.onFailure = onFailure;
        item.reportErrors = reportErrors;
        m_RequestQueue.Enqueue(item);
        return item;
    }

    /// <summary>
    /// Fetches the route table only while GameMessageRoute has none, so once a route exists later
    /// calls return at once. On success it records the update time and starts a Ping to each route
    /// IP for Update to collect. On failure it only logs, so callers check GameMessageRoute.Inst
    /// afterwards.
    /// </summary>
    public IEnumerator InitializeRoute(bool silent, Delegates.VoidCallback onFailure = null)
    {
        if (GameMessageRoute.Inst == null)
        {
            // A random rnd query value gives each fetch a distinct URL, so an HTTP cache cannot
            // hand back an older route table.
            string url = URL + "?rnd=" +UnityEngine.Random.Range(0, int.MaxValue);
            var www = new WWWTimeOut(url);
            yield return www.Wait(m_Timeout);
            if (string.IsNullOrEmpty(www.error))
            {
                LocalPlayerDatabase.TrackEvent(AdjustEventType.route);
                GameMessageRoute.Initialize(www.text);
                m_LastRouteUpdateTime = Time.realtimeSinceStartup;
                foreach (var item in GameMessageRoute.Inst.Route)
                {
                    item.ping = new Ping(item.ip);
                    m_PingList.Add(item);
                }

                if (Debugger.IsNormalLevel)
                {
                    Debugger.Log("GameMessageRoute Updated");
                }
            }
            else
            {
                Debugger.Log(www.error);
            }
        }
    }

    /// <summary>
    /// Shows the wait indicator and yields one frame, then makes sure a route exists and posts the
    /// request form to the URL chosen for its message id. Every exit has to leave m_Pending
    /// cleared, either here or in a ShowError button handler, because Update dispatches nothing
    /// while it is set.
    /// </summary>
    private IEnumerator SendRequest(RequestItem item)
    {
		UILobby.Current.ShowWait(false);
        yield return Yielders.EndOfFrame;

        yield return InitializeRoute(false, item.onFailure);

        if (GameMessageRoute.Inst == null)
        {
            UILobby.Current.HideWait();
            m_Pending = false;
            if (item.onFailure != null)
            {
                item.onFailure();
            }
            yield break;
        }

        ushort msgID;
        // PackMessageWWWForm also outputs the message id, which GetURL uses to choose the
        // endpoint.
        WWWForm form = LightMessageEncoder.PackMessageWWWForm(item.request, out msgID);

        var www = new WWWTimeOut(GameMessageRoute.Inst.GetURL(msgID), form);

        yield return www.Wait(m_Timeout);
		
		UILobby.Current.HideWait();

        if (!string.IsNullOrEmpty(www.error))
        {
            if(item.reportErrors)
            {
                // Transport errors allow both re-login and retry, which selects the re-login/retry
                // dialog; choosing retry resends m_LastRequest.
                ShowError(FormatHttpError(www.error), true, true, false, false , item.onFailure);
            }
            else
            {
                m_Pending = false;
                if(item.onFailure != null)
                {
                    item.onFailure();
                }
            }
        }
        else
        {
            ErrorInfo errorInfo = m_CacheErrorInfo;
            errorInfo.CanQuitGame = false;
            errorInfo.CanReLogin = false;
            errorInfo.OnlyOKBox = false;

            string json = www.text;

            HttpResponseBase httpResponse = ParseJson(json, item.typeResponse);

            // A null result means success. Otherwise errorInfo may now point at an error-table
            // entry, whose flags choose the dialog.
            string errorMsg = GetErrorMessage(httpResponse, json, item.request, ref errorInfo);

            if (errorMsg == null)
            {
                try
                {
                    var cb = item.onResponse as System.Delegate;
                    if (cb != null && !CheckMonoBehaviourDestroy(cb.Target))
                    {
                        m_DelegParams[0] = httpResponse;
                        cb.DynamicInvoke(m_DelegParams);
                    }

                    if (item.onSuccess != null)
                    {
                        item.onSuccess();
                    }
                }
                catch(System.Exception e)
                {
                    // A throwing callback is reported as an unknown error with re-login offered,
                    // and m_Pending is still cleared after the catch.
                    if(item.reportErrors)
                    {
                        UILobby.Current.ShowMessageBoxOK(Localization.ErrorUnknown, Localization.MsgBoxReLogin, Localization.MsgBoxTitle, new VoidCallback(OnRelogin), true);
                    }
                    else if(item.onFailure != null)
                    {
                        item.onFailure();
                    }

                    UnityEngine.Debug.LogException(e);
                }

                m_Pending = false;
            }
            else
            {
                if(item.reportErrors)
                {
                    ShowError(errorMsg, errorInfo.CanReLogin, false, errorInfo.CanQuitGame, false , item.onFailure , errorInfo.OnlyOKBox);
                }
                else
                {
                    m_Pending = false;
                    if(item.onFailure != null)
                    {
                        item.onFailure();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when the target's type derives from MonoBehaviour and Unity reports the
    /// object destroyed; Unity's overloaded == makes a destroyed component compare equal to null. A
    /// null target (a static method) or a plain object returns false, so those callbacks always
    /// run.
    /// </summary>
    private bool CheckMonoBehaviourDestroy(object target)
    {
        if (target == null)
        {
            return false;
        }

        if (!target.GetType().IsSubclassOf(typeof(MonoBehaviour)))
        {
            return false;
        }

        var mb = target as MonoBehaviour;

        return mb == null || mb.gameObject == null;
    }

    /// <summary>
    /// A fire-and-forget path: it is not queued, leaves m_Pending alone, shows no UI and skips the
    /// offline and preload checks. onComplete runs after a transport error or a bad reply as well
    /// as after success, but not when no route is available or a callback throws.
    /// </summary>
    public void SendNoWait<R>(HttpRequestBase<R> request, Delegates.ObjectCallback<R> onResponse = null, Delegates.VoidCallback onComplete = null) where R : HttpResponseBase, new()
    {
        RequestItem item = new RequestItem();
        item.request = request;
        item.onResponse = onResponse;
        item.typeResponse = typeof(R);
        item.onSuccess = onComplete;
        StartCoroutine(SendRequestNoWait(item));
    }

    private IEnumerator SendRequestNoWait(RequestItem item)
    {
        yield return InitializeRoute(true, null);

        if (GameMessageRoute.Inst == null)
        {
            yield break;
        }

        ushort msgID;
        WWWForm form = LightMessageEncoder.PackMessageWWWForm(item.request, out msgID);
        var www = new WWWTimeOut(GameMessageRoute.Inst.GetURL(msgID), form);
        yield return www.Wait(m_Timeout);

        try
        {
            if (!string.IsNullOrEmpty(www.error))
            {
                if (Debugger.IsWarningLevel)
                {
                    Debugger.LogWarning(string.Format("{0}:{1}", item.request.GetType().Name, www.error));
                }
            }
            else
            {
                if (item.onResponse != null)
                {
                    var json = www.text;
                    var httpResp = ParseJson(json, item.typeResponse);
                    if (httpResp != null && httpResp.errorCode == 0)
                    {
                        var cb = item.onResponse as System.Delegate;
                        // Unlike SendRequest, this path makes no destroyed-target check before
                        // invoking.
                        if (cb != null)
                        {
                            m_DelegParams[0] = httpResp;
                            cb.DynamicInvoke(m_DelegParams);
                        }
                    }
                    else if (Debugger.IsWarningLevel)
                    {
                        Debugger.LogWarning(item.request.GetType().Name + ":" + json);
                    }
                }
            }

            if (item.onSuccess != null)
            {
                item.onSuccess();
            }
        }
        catch (Exception e)
        {
            if (Debugger.IsWarningLevel)
            {
                Debugger.LogWarning(item.request.GetType().Name + ":" + e.Message);
            }
        }
    }

    /// <summary>
    /// Returns null for malformed JSON or for a type that is not an HttpResponseBase, so callers
    /// treat null as a failed parse.
    /// </summary>
    private HttpResponseBase ParseJson(string json, System.Type type)
    {
        try
        {
            return JsonUtility.FromJson(json, type) as HttpResponseBase;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Decides whether a reply is an error and builds its text if so. An unparsable reply falls
    /// back to TryGetErrorCode on the raw JSON; if that also fails, the raw text becomes the
    /// message and only quitting is allowed. A nonzero code is looked up in
    /// LocalResources.ErrorTable, and a found entry replaces errorInfo through ref. Returns null
    /// for success.
    /// </summary>
    private string GetErrorMessage(HttpResponseBase responseBase, string json, object request, ref ErrorInfo errorInfo)
    {
        int errCode = 0;
        string errMsg = null;
        if (responseBase == null && !TryGetErrorCode(json, out errCode, out errMsg))
        {
            errorInfo.CanReLogin = false;
            errorInfo.CanQuitGame = true;
            if (Debugger.IsWarningLevel)
            {
                Debugger.LogWarning(string.Format("{0}:{1}\n{2}", request.GetType().Name, json, errMsg));
            }

            return json;
        }

        if (responseBase != null && responseBase.errorCode != 0)
        {
            errMsg = responseBase.errorMsg;
            errCode = responseBase.errorCode;
        }

        if (errCode != 0)
        {
            ErrorInfo errInfo = LocalResources.ErrorTable.Find(errCode);

            string errString = errCode.ToString();
            if (errInfo != null)
            {
                errString = errInfo.Error;

                errorInfo = errInfo;
            }

            if (Debugger.IsWarningLevel)
            {
                Debugger.LogWarning(string.Format("{0}:{1}\n{2}", request.GetType().Name, errString, errMsg));
            }

            // With no table entry, errString is the code itself, for example "12". The formatted
            // text is then used as a format string again, so a {0} carried in through errString
            // receives errMsg or an empty string.
            string format = string.Format(Localization.MsgBoxHttpError, errString);

            return string.Format(format, string.IsNullOrEmpty(errMsg) ? string.Empty : errMsg);
        }

        return null;
    }

    /// <summary>
    /// Logs the raw transport error, but players see only the generic network-error text.
    /// </summary>
    private string FormatHttpError(string err)
    {
        Debugger.LogWarning(err);
        return string.Format(Localization.MsgBoxHttpError, Localization.ErrorNetwork);
    }

    /// <summary>
    /// Succeeds only if the text is a JSON object with both errorMsg and errorCode keys and the
    /// code parses as an int. A missing key throws and is logged, and any failure returns errCode 0
    /// and errMsg null.
    /// </summary>
    private bool TryGetErrorCode(string json, out int errCode, out string errMsg)
    {
        try
        {
            var jsonObj = SimpleJson.SimpleJson.DeserializeObject(json) as JsonObject;
            if (jsonObj != null)
            {
                try
                {
                    errMsg = jsonObj["errorMsg"].ToString();
                    return int.TryParse(jsonObj["errorCode"].ToString(), out errCode);
                }
                catch (Exception e)
                {
                    Debugger.LogWarning(e);
                }
            }
        }
        catch (Exception)
        {

        }

        errCode = 0;
        errMsg = null;
        return false;
    }

    /// <summary>
    /// Picks one dialog in this priority order: OK-only, re-login/quit, quit, re-login/retry,
    /// re-login, retry, then a plain tip. Dialog branches leave m_Pending set until a button
    /// handler clears it; retry resends instead of clearing. The silent case, a missing lobby, the
    /// tip branch and a caught exception all clear it at once.
    /// </summary>
    public void ShowError(string message, bool canReLogin, bool canRetry, bool canQuitGame, bool silent, Delegates.VoidCallback onFailure , bool onlyOkBox = false)
    {
        if (silent)
        {
            m_Pending = false;
            return;
        }

        // Counted only for errors that reach the UI path, not for silent ones.
        GameHttpError.HttpErrorCount++;

        if (UILobby.Current != null)
        {
            try
            {
                if (onlyOkBox)
                {
                    UILobby.Current.ShowMessageBoxOK(message, Localization.MsgBoxOK, Localization.MsgBoxTitle, new VoidCallback(()=> 
                    {
                        m_Pending = false;

                        UILobby.Current.GoBack();
                    }), true);
                }
                else if (canReLogin && canQuitGame)
                {
                    UILobby.Current.ShowMessageBoxYesNo(message, Localization.MsgBoxReLogin, Localization.MsgBoxQuit, Localization.MsgBoxTitle, new VoidCallback(OnRelogin), new VoidCallback(OnQuitGame), true);
                }
                else if (canQuitGame)
                {
                    UILobby.Current.ShowMessageBoxOK(message, Localization.MsgBoxKnow, Localization.MsgBoxTitle, new VoidCallback(OnQuitGame), true);
                }
                else if (canReLogin && canRetry)
                {
                    UILobby.Current.ShowMessageBoxYesNo(message, Localization.MsgBoxReLogin, Localization.MsgBoxRetry, Localization.MsgBoxTitle, new VoidCallback(OnRelogin), new VoidCallback(OnRetry), true);
                }
                else if (canReLogin)
                {
                    // With onFailure present, the second button clears m_Pending and returns
                    // control to the caller; without it, re-login is the only choice.
                    if (onFailure != null)
                    {
                        UILobby.Current.ShowMessageBoxYesNo(message, Localization.MsgBoxReLogin, Localization.MsgBoxOK, Localization.MsgBoxTitle,
                            new VoidCallback(OnRelogin), new VoidCallback(() =>
                            {
                                m_Pending = false;
                                onFailure();
                            }), true);
                    }
                    else
                    {
                        UILobby.Current.ShowMessageBoxOK(message, Localization.MsgBoxReLogin, Localization.MsgBoxTitle, new VoidCallback(OnRelogin), true);
                    }
                }
                else if (canRetry)
                {
                    UILobby.Current.ShowMessageBoxYesNo(message, Localization.MsgBoxRetry, Localization.MsgBoxOK, Localization.MsgBoxTitle, new VoidCallback(OnRetry),
                        new VoidCallback(() =>
                        {
                            m_Pending = false;

                            if (onFailure != null)
                            {
                                onFailure();
                            }
                        }), true);
                }
                else
                {
                    m_Pending = false;
                    UILobby.Current.ShowTips(message);
                    if (onFailure != null)
                    {
                        onFailure();
                    }
                }
            }
            catch (System.Exception e)
            {
                UILobby.Current.ShowMessageBoxOK(Localization.ErrorUnknown, Localization.MsgBoxReLogin, Localization.MsgBoxTitle, new VoidCallback(OnRelogin), true);
                UnityEngine.Debug.LogException(e);
                m_Pending = false;
            }
        }
        else
        {
            m_Pending = false;
        }
    }

    /// <summary>
    /// Starts a fresh send of the last dispatched item; m_Pending is still set from the failed
    /// attempt.
    /// </summary>
    public void OnRetry()
    {
        StartCoroutine(SendRequest(m_LastRequest));
    }

    /// <summary>
    /// Drops every queued request before loading m_ReloginScene, so none of them is sent after the
    /// scene change.
    /// </summary>
    public void OnRelogin()
    {
        m_Pending = false;
        m_RequestQueue.Clear();

        SceneManager.LoadScene(m_ReloginScene);
    }

    /// <summary>
    /// Clears m_Pending before asking Unity to quit the application.
    /// </summary>
    private void OnQuitGame()
    {
        m_Pending = false;

        Application.Quit();
    }
}

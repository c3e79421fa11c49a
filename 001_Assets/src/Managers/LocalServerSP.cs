/*
 * Runs a single-player game server on a background thread around the SnakeCore scene API, and
 * sends its results back to the client through GameNetManager.Inst.LocalRpc. Start copies the
 * scene settings, registers periodic callbacks and launches Run. Run polls at half the frame
 * interval and fires each TimerCallback whose interval has passed on a Stopwatch clock. Other
 * threads reach the loop only by queuing Cmd objects with AddCmd, which Update drains under a
 * lock, and by reading AI names and skins through locked lookups. Stop sets a flag, and Run then
 * tears down the scene and clears the shared state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics;

public static class LocalServerSP
{

    /// <summary>
    /// Thread running Run; it is null before Start and after Stop.
    /// </summary>
    static System.Threading.Thread m_Thread;
    /// <summary>
    /// Read by the Run loop on each pass. Stop sets it and Start clears it.
    /// </summary>
    static bool m_Stop;
    /// <summary>
    /// While true, Run stops the clock and skips every callback, so server time freezes.
    /// </summary>
    static bool m_Pause;

    /// <summary>
    /// Scene created inside Run. The query and command code passes it to every SnakeCore call.
    /// </summary>
    static uint m_SceneID;
    /// <summary>
    /// View that follows the local player, replaced by CreatePlayer and reset to 0 when Run ends.
    /// </summary>
    static uint m_ViewID;
    /// <summary>
    /// Player watched for death in Update. It is 0 when no player is watched.
    /// </summary>
    static uint m_PlayerID;
    static SnakeCore.SceneParams m_SceneParams;

    // Core Params
    static Params m_Params;

    /// <summary>
    /// AddCmd fills this queue from any thread and Update empties it on the server thread; both
    /// lock the queue object itself.
    /// </summary>
    static Queue<Cmd> m_CmdQueue = new Queue<Cmd>();

    /// <summary>
    /// Server clock. Its elapsed seconds drive UpdateScene, the timer callbacks and the AI ratio
    /// schedule, and it only advances while not paused.
    /// </summary>
    static Stopwatch m_Time;

    // Timer
    static List<TimerCallback> m_TimerCallback = new List<TimerCallback>();

    // AI
    static System.Random m_Random;
    /// <summary>
    /// Name, skin and config for each AI slither id. Access is guarded by locking the dictionary,
    /// because the public getters read it.
    /// </summary>
    static Dictionary<uint, AIServerInfo> m_AIServerInfo = new Dictionary<uint, AIServerInfo>();
    /// <summary>
    /// Reused result of UpdateCurrentAIRatio; each call overwrites its configs array.
    /// </summary>
    static AIRatio m_CurrentAIRatio = new AIRatio();

    /// <summary>
    /// Registers cb to be called by Run once more than interval seconds of server time have passed
    /// since its last call. Registration happens in Start, before the thread is launched.
    /// </summary>
    static void InvokeRepeating(Delegates.VoidCallback cb, float interval)
    {
        TimerCallback callback = new TimerCallback();
        callback.cb = cb;
        callback.interval = interval;
        m_TimerCallback.Add(callback);
    }

    static void Update()
    {
        // Commands run before the scene step, so input queued since the last tick applies to this
        // one.
        lock(m_CmdQueue)
        {
            while (m_CmdQueue.Count > 0)
            {
                var cmd = m_CmdQueue.Dequeue();
                cmd.Execute();
            }
        }

        // The core receives absolute server seconds, not a delta.
        float time = (float)m_Time.Elapsed.TotalSeconds;

        SnakeCore.UpdateScene(m_SceneID, time);

        //死亡检查
        if (m_PlayerID != 0)
        {
            // When the watched player dies, the killer id is reported once. m_PlayerID is then
            // cleared, so later ticks skip this check until CreatePlayer sets it again.
            if (!SnakeCore.IsPlayerAlive(m_SceneID, m_PlayerID))
            {
                SnakeCore.SlitherInfo info;
                if (SnakeCore.GetSlitherInfo(m_SceneID, m_PlayerID, out info))
                {
                    GameMessages.RpcKiller msg = new GameMessages.RpcKiller();
                    msg.killer = info.lastKillerID;

                    GameNetManager.Inst.LocalRpc(msg);
                }

                m_PlayerID = 0;
            }
        }

        //出生/击杀通知
        if (SnakeCore.QueryPlayerBirthDeath(m_SceneID, m_ViewID, cacheBuffer, (uint)cacheBuffer.Length) > 0)
        {
            // Each query writes a serialized message into cacheBuffer and returns a positive value
            // when there is something to send. The next query reuses the same buffer, so each
            // message is decoded before the next call.
            var msg = LightNet.LightMessageDecoder.Deserialize<GameMessages.RpcSlitherBirthDeathSync>(cacheBuffer);

            GameNetManager.Inst.LocalRpc(msg);
        }

        //食物生成信息
        if (SnakeCore.QueryPlayerBeanSpawnData(m_SceneID, m_ViewID, cacheBuffer, (uint)cacheBuffer.Length) > 0)
        {
            var msg = LightNet.LightMessageDecoder.Deserialize<GameMessages.RpcBeanSpawned>(cacheBuffer);

            GameNetManager.Inst.LocalRpc(msg);
        }

        //食物吞噬信息
        if (SnakeCore.QueryPlayerBeanDevouredData(m_SceneID, m_ViewID, true, cacheBuffer, (uint)cacheBuffer.Length) > 0)
        {
            // The true and false calls both fill an RpcBeanDevoured message; each tick sends them
            // in this order.
            var msg = LightNet.LightMessageDecoder.Deserialize<GameMessages.RpcBeanDevoured>(cacheBuffer);

            GameNetManager.Inst.LocalRpc(msg);
        }

        //食物被吞信息
        if (SnakeCore.QueryPlayerBeanDevouredData(m_SceneID, m_ViewID, false, cacheBuffer, (uint)cacheBuffer.Length) > 0)
        {
            var msg = LightNet.LightMessageDecoder.Deserialize<GameMessages.RpcBeanDevoured>(cacheBuffer);

            GameNetManager.Inst.LocalRpc(msg);
        }
    }

    /// <summary>
    /// Runs at posSyncInterval (0.05 s by default) and sends head, info and body data for the
    /// current view.
    /// </summary>
    static void PositionSync()
    {
        //头位置同步
        if (SnakeCore.QueryPlayerHeadSyncData(m_SceneID, m_ViewID, cacheBuffer, (uint)cacheBuffer.Length) > 0)
        {
            var msg = LightNet.LightMessageDecoder.Deserialize<GameMessages.RpcSlitherHeadSync>(cacheBuffer);

            GameNetManager.Inst.LocalRpc(msg);
        }

        //Info同步
        if (SnakeCore.QueryPlayerInfoSyncData(m_SceneID, m_ViewID, cacheBuffer, (uint)cacheBuffer.Length) > 0)
        {
            var msg = LightNet.LightMessageDecoder.Deserialize<GameMessages.RpcPlayerInfoSync>(cacheBuffer);

            GameNetManager.Inst.LocalRpc(msg);
        }

        if (SnakeCore.QueryPlayerBodySyncData(m_SceneID, m_ViewID, cacheBuffer, (uint)cacheBuffer.Length) > 0)
        {
            var msg = LightNet.LightMessageDecoder.Deserialize<GameMessages.RpcSlitherBodySync>(cacheBuffer);

            GameNetManager.Inst.LocalRpc(msg);
        }
    }

    /// <summary>
    /// Adds at most one AI per call. With compensateAIInterval 1 and 30 AIs missing, refilling
    /// takes about 30 seconds.
    /// </summary>
    static void CompensateAI()
    {
        //AI补充
        if (SnakeCore.GetAICount(m_SceneID) < m_Params.aiCount)
        {
            Vector2 pos;
            // With aiOutsideRatio 0.7, about seven in ten new AIs ask FindBestFitPosition for a
            // boundary spot.
            bool boundary = m_Random.NextDouble() < m_Params.aiOutsideRatio;
            SnakeCore.FindBestFitPosition(m_SceneID, m_Params.emptySize, m_Params.tryFitCount, boundary, Vector2.zero, out pos);

            // The config is drawn from the time-weighted ratio table, then a skin from that
            // config's SkinIDs.
            AIConfigInfo info = RandomAIConfig();
            uint skinID = RandomAISKinID(info);
            uint id = SnakeCore.CreateSlitherAI(m_SceneID, m_Params.initialScore, skinID, ConvertAIParams(info), pos, Vector2.right);
            lock (m_AIServerInfo)
            {
                AIServerInfo svrInfo = new AIServerInfo();
                // The core id returned above is the key that GetAIName and GetAISkinID later use.
                svrInfo.name = LocalResources.RandomNameTable[m_Random.Next(0, LocalResources.RandomNameTable.Count)].Name;
                svrInfo.skinID = skinID;
                svrInfo.configID = info.Id;
                m_AIServerInfo[id] = svrInfo;
            }
        }
    }

    static void RefreshBean()
    {
        //食物刷新
        if (SnakeCore.QueryPlayerBeanRefreshData(m_SceneID, m_ViewID, cacheBuffer, (uint)cacheBuffer.Length) > 0)
        {
            var msg = LightNet.LightMessageDecoder.Deserialize<GameMessages.RpcBeanRefresh>(cacheBuffer);

            GameNetManager.Inst.LocalRpc(msg);
        }
    }

    static void QueryRank()
    {
        //Rank
        if (SnakeCore.QueryRankSyncData(m_SceneID, m_Params.rankCount, cacheBuffer, (uint)cacheBuffer.Length) > 0)
        {
            var msg = LightNet.LightMessageDecoder.Deserialize<GameMessages.RpcRankSync>(cacheBuffer);

            GameNetManager.Inst.LocalRpc(msg);
        }
    }

    /// <summary>
    /// Passes m_Params.rankCount as the count argument, the same value QueryRank uses.
    /// </summary>
    static void QueryMinimap()
    {
        //MiniMap
        if (SnakeCore.QueryMiniMapSyncData(m_SceneID, m_Params.rankCount, cacheBuffer, (uint)cacheBuffer.Length) > 0)
        {
            var msg = LightNet.LightMessageDecoder.Deserialize<GameMessages.RpcMiniMapSync>(cacheBuffer);

            GameNetManager.Inst.LocalRpc(msg);
        }
    }

    static void QueryStat()
    {
        //Debug Stat
        if (DebugInfoUI.show)
        {
            // The text is built only while the debug panel is shown, once per second as registered
            // in Start.
            string currentStat = string.Empty;
            currentStat += string.Format("Server Time:{0:N1}\n", (float)m_Time.Elapsed.TotalSeconds);
            currentStat += string.Format("Server Bean:{0}\n", SnakeCore.GetBeanCount(m_SceneID));
            currentStat += string.Format("Server AI:{0}\n", SnakeCore.GetAICount(m_SceneID));
            // One line per AI config, with the two counts that QueryAIInfo reports for it.
            for (int i = 0; i < LocalResources.AIConfigTable.Count; ++i)
            {
                int leadCount, tailCount;
                var info = LocalResources.AIConfigTable[i];
                SnakeCore.QueryAIInfo(m_SceneID, info.Id, out leadCount, out tailCount);
                currentStat += string.Format("--Config {0}:{1}({2})\n", info.Id, leadCount, tailCount);
            }
            currentStat += string.Format("{0}", SnakeCore.QueryPerformanceStat());

            var msg = new GameMessages.RpcDebugStat();
            msg.stat = currentStat;
            GameNetManager.Inst.LocalRpc(msg);
        }
    }

    static void Run()
    {
        Debugger.Log("LocalServer Started");

        // Core initialization and scene creation happen on the server thread itself, so every
        // SnakeCore call in this loop runs on one thread.
        SnakeCore.Initialize();
        m_SceneID = SnakeCore.CreateScene(m_SceneParams);
          
        try
        {
            while (!m_Stop)
            {
                if (!m_Pause)
                {
                    // Restarting the Stopwatch resumes from its elapsed value, so paused time is
                    // left out of server time.
                    if(!m_Time.IsRunning)
                    {
                        m_Time.Start();
                    }

                    float time = (float)m_Time.Elapsed.TotalSeconds;

                    //TimerCallback
                    for (int i = 0, iMax = m_TimerCallback.Count; i < iMax; ++i)
                    {
                        // Every callback in this pass compares against the same time value; iMax
                        // is read once before the loop.
                        m_TimerCallback[i].Update(time);
                    }
                }
                else
                {
                    if (m_Time.IsRunning)
                    {
                        m_Time.Stop();
                    }
                }

                // Sleeps half a frame interval. With 0.016 s that is 8 ms, so a 0.016 s callback
                // fires roughly every second or third pass.
                System.Threading.Thread.Sleep((int)(1000f * m_Params.frameInterval * 0.5f));
            }
        }
        catch (Exception e)
        {
            // Any exception ends the loop, and the teardown below still runs.
            UnityEngine.Debug.LogException(e);
        }

        // Teardown runs here on the server thread once the loop exits. Stop only waits up to one
        // second for it.
        m_Time.Stop();
        SnakeCore.DeleteScene(m_SceneID);
        SnakeCore.UnLoad();
        GameNetManager.Inst.ClearLocalRpc();
        m_AIServerInfo.Clear();
        m_TimerCallback.Clear();
        m_CmdQueue.Clear();
        m_ViewID = 0;

        Debugger.Log("LocalServer Stopped");
    }

    /// <summary>
    /// Interpolates AI config weights for the current server time from m_Params.aiRatio. It needs
    /// at least one entry, entries in ascending time order, and configs arrays of equal length.
    /// </summary>
    static AIRatio UpdateCurrentAIRatio()
    {
        float time = (float)m_Time.Elapsed.TotalSeconds;
        // Defaults to the last entry when every entry's time is earlier than now.
        int index = m_Params.aiRatio.Length - 1;
        for (int i = 0; i < m_Params.aiRatio.Length; ++i )
        {
            if(m_Params.aiRatio[i].time >= time)
            {
                index = i;
                break;
            }
        }

        // The array is reallocated only when it is missing or its length differs from the first
        // entry's config count.
        if(m_CurrentAIRatio.configs == null || m_CurrentAIRatio.configs.Length != m_Params.aiRatio[0].configs.Length)
        {
            m_CurrentAIRatio.configs = new float[m_Params.aiRatio[0].configs.Length];
        }

        // Up to the first entry's time, that entry's weights are used unchanged.
        if(index == 0)
        {
            m_Params.aiRatio[0].configs.CopyTo(m_CurrentAIRatio.configs, 0);
        }
        else
        {
            var param = m_Params.aiRatio[index] as AIRatio;
            var lastParam = m_Params.aiRatio[index - 1] as AIRatio;
            //param.time and lastParam.time should not be equal
            float t = (time - lastParam.time) / (param.time - lastParam.time);
            for (int i = 0; i < lastParam.configs.Length; ++i)
            {
                m_CurrentAIRatio.configs[i] = Mathf.Lerp(lastParam.configs[i], param.configs[i], t);
            }
        }

        // Normalizes the weights to sum to 1 for RandomAIConfig; for example, [1,3] becomes
        // [0.25,0.75].
        float sum = 0f;
        for(int i = 0; i < m_CurrentAIRatio.configs.Length; ++i)
        {
            sum += m_CurrentAIRatio.configs[i];
        }
        for (int i = 0; i < m_CurrentAIRatio.configs.Length; ++i)
        {
            m_CurrentAIRatio.configs[i] /= sum;
        }

        return m_CurrentAIRatio;
    }

    /// <summary>
    /// Roulette selection. With weights [0.25,0.75] and a draw of 0.4, the running sum first
    /// exceeds 0.4 at the second entry, so Find(1) is returned.
    /// </summary>
    static AIConfigInfo RandomAIConfig()
    {
        AIRatio ratio = UpdateCurrentAIRatio();

        float random = (float)m_Random.NextDouble();
        float sum = 0f;
        for (int i = 0; i < ratio.configs.Length; ++i)
        {
            sum += ratio.configs[i];
            if (random < sum)
            {
                return LocalResources.AIConfigTable.Find(i);
            }
        }

        // Reached only if rounding leaves the running sum no greater than the draw; it falls back
        // to the first table entry.
        return LocalResources.AIConfigTable[0];
    }

    /// <summary>
    /// Copies table fields one to one into the core's AIParams. configID is the same Id that
    /// QueryStat passes to QueryAIInfo.
    /// </summary>
    static SnakeCore.AIParams ConvertAIParams(AIConfigInfo info)
    {
        SnakeCore.AIParams param = new SnakeCore.AIParams();
        param.agile = info.Agile;
        param.agressive = info.Agressive;
        param.aHeadDist = info.AHeadDist;
        param.avoidRadius = info.AvoidRadius;
        param.configID = info.Id;
        param.desperateFactor = info.DesperateFactor;
        param.findBeanDist = info.FindBeanDist;
        param.eatBeanFactor = info.EatBeanFactor;
        param.maxThinkInterval = info.MaxThinkInterval;
        param.minThinkInterval = info.MinThinkInterval;
        param.maxWanderInterval = info.MaxWanderInterval;
        param.minWanderInterval = info.MinWanderInterval;
        return param;
    }

    static uint RandomAISKinID(AIConfigInfo info)
    {
        // Uniform pick from the config's SkinIDs. Next excludes its upper bound, so every index is
        // in range.
        return (uint)info.SkinIDs[m_Random.Next(0, info.SkinIDs.Length)];
    }

    /// <summary>
    /// Fills m_SceneParams here, but Run creates the scene later on the server thread.
    /// </summary>
    public static void Start(InGameSceneSP.SceneParams sceneParam, Params param, AnimationCurve widthToview)
    {
        // Testing mode uses a fixed seed of 1, so AI placement, config choice and the scene seed
        // repeat between runs.
        m_Random = new System.Random(param.testing? 1 : (int)System.DateTime.Now.Ticks);

        // Scene Param
        m_SceneParams = new SnakeCore.SceneParams();
        m_SceneParams.radius = sceneParam.radius;
        m_SceneParams.physicsTimeStep = sceneParam.physicsTimeStep;
        m_SceneParams.frameStep = sceneParam.frameStep;
        m_SceneParams.collisionThreshold = sceneParam.collisionThreshold;
        m_SceneParams.initialBeanSigma = sceneParam.initialBeanSigma;
        m_SceneParams.initialBeanMin = sceneParam.initialBeanMin;
        m_SceneParams.initialBeanMax = sceneParam.initialBeanMax;
        m_SceneParams.initialBeanCount = sceneParam.initialBeanCount;
        m_SceneParams.accelarateScoreInterval = sceneParam.accelarateScoreInterval;
        m_SceneParams.accelarateScoreLost = sceneParam.accelarateScoreLost;
        m_SceneParams.accelarateScoreRatio = sceneParam.accelarateScoreRatio;
        m_SceneParams.baseScore = sceneParam.baseScore;
        m_SceneParams.scoreScale = sceneParam.scoreScale;
        m_SceneParams.scoreVisualScale = sceneParam.scoreVisualScale;
        m_SceneParams.devourBase = sceneParam.devourBase;
        m_SceneParams.devourScale = sceneParam.devourScale;
        m_SceneParams.devourDegree = sceneParam.devourDegree;
        m_SceneParams.dieScoreBase = sceneParam.dieScoreBase;
        m_SceneParams.dieScoreCountRatio = sceneParam.dieScoreCountRatio;
        m_SceneParams.dieScorePercent = sceneParam.dieScorePercent;
        m_SceneParams.dieScoreRandOffset = sceneParam.dieScoreRandOffset;
        m_SceneParams.dieScoreVisualScale = sceneParam.dieScoreVisualScale;
        m_SceneParams.headTestStart = sceneParam.headTestStart;
        m_SceneParams.headTestEndFactor = sceneParam.headTestEndFactor;
        m_SceneParams.linearAccelartion = sceneParam.linearAccelartion;
        m_SceneParams.linearDeccelartion = sceneParam.linearDeccelartion;
        m_SceneParams.linearSpeedNormal = sceneParam.linearSpeedNormal;
        m_SceneParams.linearSpeedFast = sceneParam.linearSpeedFast;
        m_SceneParams.killBeanCount = sceneParam.killBeanCount;
        m_SceneParams.killBeanMaxPoint = sceneParam.killBeanMaxPoint;
        m_SceneParams.killBeanScoreRatio = sceneParam.killBeanScoreRatio;
        m_SceneParams.compensateBeanCount = sceneParam.compensateBeanCount;
        m_SceneParams.compensateBeanThreshold = sceneParam.compensateBeanThreshold;
        m_SceneParams.compensateBeanDistance = sceneParam.compensateBeanDistance;
        m_SceneParams.compensateBeanRadius = sceneParam.compensateBeanRadius;
        m_SceneParams.compensateBeanInterval = sceneParam.compensateBeanInterval;
        m_SceneParams.aiAccelarateMinScore = sceneParam.aiAccelarateMinScore;
        m_SceneParams.aiKillMinScore = sceneParam.aiKillMinScore;
        // The scene seed comes from m_Random, so it is also fixed in testing mode.
        m_SceneParams.randSeed = m_Random.Next();
        // Each curve is sampled into a Vector2 array. Its address is passed together with a count
        // taken from the curve's key count.
        m_SceneParams.scoreLength = LocalServerSP.MarshalCurve(sceneParam.scoreLength);
        m_SceneParams.scoreLengthCount = (uint)sceneParam.scoreLength.length;
        m_SceneParams.scoreWidth = LocalServerSP.MarshalCurve(sceneParam.scoreWidth);
        m_SceneParams.scoreWidthCount = (uint)sceneParam.scoreWidth.length;
        m_SceneParams.widthView = LocalServerSP.MarshalCurve(widthToview);
        m_SceneParams.widthViewCount = (uint)widthToview.length;
        m_SceneParams.widthRotateNormal = LocalServerSP.MarshalCurve(sceneParam.widthRotateNormal);
        m_SceneParams.widthRotateNormalCount = (uint)sceneParam.widthRotateNormal.length;
        m_SceneParams.widthRotateFast = LocalServerSP.MarshalCurve(sceneParam.widthRotateFast);
        m_SceneParams.widthRotateFastCount = (uint)sceneParam.widthRotateFast.length;

        // Stored by reference; AdjustSceneParams later writes aiCount into this same object.
        m_Params = param;
        
        // Regular Callback
        InvokeRepeating((Delegates.VoidCallback)Update, param.frameInterval);
        // Registration order sets the call order when several callbacks are due in one pass:
        // Update first, then position, rank, minimap, AI, beans and stats.
        InvokeRepeating((Delegates.VoidCallback)PositionSync, param.posSyncInterval);
        InvokeRepeating((Delegates.VoidCallback)QueryRank, param.rankSyncInterval);
        InvokeRepeating((Delegates.VoidCallback)QueryMinimap, param.minimapSyncInterval);
        InvokeRepeating((Delegates.VoidCallback)CompensateAI, param.compensateAIInterval);
        InvokeRepeating((Delegates.VoidCallback)RefreshBean, param.refreshBeanInterval);
        InvokeRepeating((Delegates.VoidCallback)QueryStat, 1f);

        // Cleared before the thread starts so that an earlier Stop does not end the new loop at
        // once. The clock is created fresh and starts on the first unpaused pass.
        m_Stop = false;
        m_Time = new Stopwatch();
        m_Thread = new System.Threading.Thread(Run);
        m_Thread.Start();
    }

    /// <summary>
    /// Waits at most one second for Run to finish, then drops the thread reference whether or not
    /// it has ended.
    /// </summary>
    public static void Stop()
    {
        if (m_Thread != null)
        {
            //Thread Stop
            Debugger.Log("LocalServer Stopping...");
            m_Stop = true;
            m_Thread.Join(1000);
            m_Thread = null;
        }

        // Releases the sampled curve arrays whose addresses were placed in m_SceneParams.
        cacheVector2.Clear();
    }

    public static void Pause(bool pause)
    {
        m_Pause = pause;
    }

    public static bool IsPaused
    {
        get
        {
            return m_Pause;
        }
    }

    /// <summary>
    /// Commands run on the server thread at the next Update tick, in the order they were added.
    /// </summary>
    public static void AddCmd(Cmd cmd)
    {
        lock(m_CmdQueue)
        {
            m_CmdQueue.Enqueue(cmd);
        }
    }

    /// <summary>
    /// Returns an empty string for ids with no stored AI info.
    /// </summary>
    public static string GetAIName(uint id)
    {
        lock(m_AIServerInfo)
        {
            AIServerInfo svrInfo;
            if (m_AIServerInfo.TryGetValue(id, out svrInfo))
            {
                return svrInfo.name;
            }

            return string.Empty;
        }
    }

    public static uint GetAISkinID(uint id)
    {
        lock (m_AIServerInfo)
        {
            AIServerInfo svrInfo;
            if (m_AIServerInfo.TryGetValue(id, out svrInfo))
            {
                return svrInfo.skinID;
            }

            // Any id not created through CompensateAI or CreateAI, such as the player's, falls
            // back to the local player's current skin.
            return (uint)LocalPlayerDatabase.PlayerInfo.currentSkin.skinID;
        }
    }

    /// <summary>
    /// Samples the curve's keys and returns the address of the first element. The array is added to
    /// cacheVector2, so it stays referenced until Stop clears the list.
    /// </summary>
    static IntPtr MarshalCurve(AnimationCurve curve)
    {
        Vector2[] buffer = MathUtility.SampleCurveKeys(curve);
        var pBuffer = System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement(buffer, 0);
        cacheVector2.Add(buffer);
        return pBuffer;
    }

    /// <summary>
    /// One point of the AI weight schedule: at time seconds, configs holds one weight per config
    /// index.
    /// </summary>
    [Serializable]
    public class AIRatio
    {
        public float time;
        public float[] configs;
    }

    /// <summary>
    /// Server tuning passed to Start. Intervals are in seconds of server time.
    /// </summary>
    [Serializable]
    public class Params
    {
        public bool testing = false;

        public float emptySize = 3f;
        public int tryFitCount = 10;
        public uint rankCount = 10;
        public int aiCount = 30;
        /// <summary>
        /// The lookup takes the first entry whose time is at least now, so entries must be in
        /// ascending time order.
        /// </summary>
        public AIRatio[] aiRatio;
        /// <summary>
        /// Chance that CompensateAI and CreateAI request a boundary spawn position.
        /// </summary>
        public float aiOutsideRatio = 0.7f;

        public float initialScore = 0.2f;

        public float posSyncInterval = 0.05f;

        public float rankSyncInterval = 1f;

        public float minimapSyncInterval = 1f;

        public float compensateAIInterval = 1f;

        public float refreshBeanInterval = 5f;

        /// <summary>
        /// Interval for Update, and also the basis of Run's sleep, which is half of it in
        /// milliseconds.
        /// </summary>
        public float frameInterval = 0.016f;
    }

    /// <summary>
    /// Per-AI data recorded when an AI is spawned, keyed by the id the core returns.
    /// </summary>
    private struct AIServerInfo
    {
        public string name;
        public uint skinID;
        public int configID;
    }

    /// <summary>
    /// Work queued from outside the server thread. Execute runs inside Update before the scene
    /// step.
    /// </summary>
    public interface Cmd
    {
        void Execute();
    }

    public struct SetSlitherPlayer : Cmd
    {
        public Vector2 turnDir;
        public bool accelarating;

        public uint playerID;

        public void Execute()
        {
            SnakeCore.SetSlitherPlayerCmd(m_SceneID, playerID, turnDir, accelarating);
        }
    }

    /// <summary>
    /// Passes val for both value arguments of GenerateBean.
    /// </summary>
    public struct GenerateBean : Cmd
    {
        public Vector2 pos;
        public float val;

        public void Execute()
        {
            SnakeCore.GenerateBean(m_SceneID, pos, val, val);
        }
    }

    public struct CreatePlayer : Cmd
    {
        public float initialScore;
        public uint playerID;
        public uint skinID;

        public bool firstInCenter;

        public void Execute()
        {
            Vector2 pos = Vector2.zero;
            // Set before spawning, so Update watches this player for death from its next tick.
            m_PlayerID = playerID;
            if (this.firstInCenter)
            {
                // The first spawn searches from (radius - 20, radius).
                pos = new Vector2(m_SceneParams.radius - 20, m_SceneParams.radius);
            }
            else
            {
                SnakeCore.SlitherInfo info;
                if(SnakeCore.GetSlitherInfo(m_SceneID, playerID, out info))
                {
                    // A respawn after being killed searches near the previous head position.
                    // Otherwise the search starts at the origin.
                    if(info.lastKillerID != 0)
                    {
                        pos = info.head;
                    }
                }
            }
            // Always asks for a boundary fit starting from pos, and writes the result back into
            // pos.
            SnakeCore.FindBestFitPosition(m_SceneID, m_Params.emptySize, m_Params.tryFitCount, true, pos, out pos);

            SnakeCore.CreateSlitherPlayer(m_SceneID, playerID, initialScore, skinID, pos, Vector2.right);
            // The old view is replaced, so every view-based query in Update and PositionSync
            // follows the new player.
            SnakeCore.DeleteView(m_SceneID, m_ViewID);
            m_ViewID = SnakeCore.CreateView(m_SceneID, playerID);

            // Testing mode hands the player's slither to the core AI, using a fixed config table
            // entry.
            if (m_Params.testing)
            {
                SnakeCore.SetSlitherAI(m_SceneID, playerID, ConvertAIParams(LocalResources.AIConfigTable.Get(7)));
            }

            Debugger.Log("CreatePlayer");
        }
    }

    public struct CreateAI : Cmd
    {
        public string slitherName;
        public int aiLevel;
        public float score;

        public void Execute()
        {
            Vector2 pos;
            bool boundary = m_Random.NextDouble() < m_Params.aiOutsideRatio;
            SnakeCore.FindBestFitPosition(m_SceneID, m_Params.emptySize, m_Params.tryFitCount, boundary, Vector2.zero, out pos);

            // Levels past the end of the table are clamped to the last entry.
            AIConfigInfo info = LocalResources.AIConfigTable[Mathf.Min(aiLevel, LocalResources.AIConfigTable.Count - 1)];

            // Converts score to core units with initialScore as a floor. For example, score 10
            // with scoreScale 100 gives 0.1, which the 0.2 default raises to 0.2.
            float initialScore = Mathf.Max(score / m_SceneParams.scoreScale, m_Params.initialScore);

            uint skinID = RandomAISKinID(info);
            uint id = SnakeCore.CreateSlitherAI(m_SceneID, initialScore, skinID, ConvertAIParams(info), pos, Vector2.right);
            lock (m_AIServerInfo)
            {
                AIServerInfo svrInfo = new AIServerInfo();
                svrInfo.name = string.IsNullOrEmpty(slitherName) ? LocalResources.RandomNameTable[m_Random.Next(0, LocalResources.RandomNameTable.Count)].Name : slitherName;
                svrInfo.skinID = skinID;
                svrInfo.configID = info.Id;
                m_AIServerInfo[id] = svrInfo;
            }
        }
    }

    /// <summary>
    /// aiCount only changes the target that CompensateAI refills to; this command removes no
    /// existing AIs.
    /// </summary>
    public struct AdjustSceneParams : Cmd
    {
        public uint initialBeanCount;
        public float compensateBeanThreshold;
        public int aiCount;

        public void Execute()
        {
            SnakeCore.SceneAdjustableParams param;
            param = new SnakeCore.SceneAdjustableParams();
            param.initialBeanCount = initialBeanCount;
            param.compensateBeanThreshold = compensateBeanThreshold;
            LocalServerSP.m_Params.aiCount = aiCount;

            SnakeCore.AdjustSceneParams(LocalServerSP.m_SceneID, param);
        }
    }

    public struct DeleteAllSlithers : Cmd
    {
        public void Execute()
        {
            SnakeCore.DeleteAllSlithers(LocalServerSP.m_SceneID);
        }
    }

    public struct DeleteAllBeans : Cmd
    {
        public void Execute()
        {
            SnakeCore.DeleteAllBeans(LocalServerSP.m_SceneID);
        }
    }

    /// <summary>
    /// lastTime starts at 0, so the first call comes once time exceeds interval. After that it is
    /// set to the actual firing time, so with interval 1 and passes every 8 ms, calls land about
    /// every 1.008 s.
    /// </summary>
    private class TimerCallback
    {
        public Delegates.VoidCallback cb;
        public float interval;

        float lastTime = 0;

        public void Update(float time)
        {
            if (time - lastTime > interval)
            {
                if (cb != null) cb();
                lastTime = time;
            }
        }
    }

    /// <summary>
    /// Shared 1 MiB scratch buffer for every core query and decode, used only by callbacks on the
    /// server thread.
    /// </summary>
    static byte[] cacheBuffer = new byte[1048576 * 1];
    static List<Vector2[]> cacheVector2 = new List<Vector2[]>();
}

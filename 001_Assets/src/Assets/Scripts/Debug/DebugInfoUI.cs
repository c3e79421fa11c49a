/*
 * Draws a debug overlay into a Text each frame, covering frame rate, latency, the local body's
 * size, network traffic and server statistics. A static three-step state picks the view: hidden
 * (0), short (1) or full (2). The P key or ToggleShow cycles that state. While the overlay is
 * shown, the component also switches GameNetManager's flow statistics on. Server statistics arrive
 * through OnDebugStat and are kept until the next message replaces them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class DebugInfoUI : GameNetBehaviour
{
    public Text m_Text;

    /// <summary>
    /// The object stays active only when settings exist and showDebugInfo is set; while it is
    /// inactive Unity calls no Update on it, so the P key does nothing.
    /// </summary>
    protected override void Awake()
    {
        gameObject.SetActive(LocalPlayerDatabase.Settings != null && LocalPlayerDatabase.Settings.showDebugInfo);
        base.Awake();
    }
    /// <summary>
    /// Reused every frame by resetting Length to zero rather than creating a new builder in each
    /// Update.
    /// </summary>
    StringBuilder sb = new StringBuilder();
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
            ToggleShow();
        // Written every frame, so flow statistics are enabled exactly while state is 1 or 2.
        GameNetManager.Inst.EnableStatFlow = show;
        if(show)
        {
            sb.Length = 0;
            // State 1 is the short three-line view; state 2 falls to the full view below, which
            // repeats those lines and adds more.
            if (state==1)
            {
                sb.Append("FPS:");
                sb.Append(InGameReport.Inst.FPS);

                sb.Append("\nPingGame:");
                sb.Append(InGameReport.Inst.Delay + "ms");

                sb.Append("\nMsgDelay:");
                sb.Append(InGameReport.Inst.MsgDelay + "ms");
            }
            else
            {
                sb.Append("FPS:");
                sb.Append(InGameReport.Inst.FPS);

                sb.Append("\nPingGame:");
                sb.Append(InGameReport.Inst.Delay + "ms");

                sb.Append("\nMsgDelay:");
                // The trailing newline separates the shared header lines from the full-view
                // details that follow.
                sb.Append(InGameReport.Inst.MsgDelay + "ms\n");

                sb.Append(string.Format("RoleID:{0}\n", InGameScene.Inst.PlayerID));
                sb.Append(string.Format("ServerIP/Port:{0}/{1}\n", GameNetManager.Inst.Host, GameNetManager.Inst.Port));
                sb.Append(string.Format("Screen:{0},{1}", Screen.width, Screen.height));

                sb.Append("\nBeans:");
                sb.Append(BeanManager.Inst.BeanCount);

                sb.Append("\nWidth:");
                sb.Append(GetSlitherWidth().ToString("N2"));

                sb.Append("\nLength:");
                sb.Append(GetSlitherLength().ToString("N2"));

                sb.Append("\nVisual Length:");
                sb.Append(GetVisualLength().ToString("N2"));

                sb.Append(string.Format("\nSend:{0:N1}KB/s, {1:N1}KB",
                        GameNetManager.Inst.SendRate / 1024f, GameNetManager.Inst.SendTotal / 1024f));
                sb.Append(string.Format("\nRecv:{0:N1}KB/s, {1:N1}KB",
                            GameNetManager.Inst.RecvRate / 1024f, GameNetManager.Inst.RecvTotal / 1024f));
                sb.Append("\n");

                // 网络统计
                sb.Append(GameNetManager.Inst.StatFlow);

                // Server statistics appear only after at least one OnDebugStat message has
                // arrived.
                if(m_ServerStat != null)
                {
                    sb.Append("Server Stat:=============\n");
                    sb.Append(m_ServerStat);
                }
            }            
            UpdateText(sb.ToString());

            // Child 0 holds the visible panel; the root stays active so Update keeps polling the P
            // key while the overlay is hidden.
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {            
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Static, so every instance and other classes read the same toggle state.
    /// </summary>
    public static bool show
    {
        get { return state > 0; }
    }
    /// <summary>
    /// 0 hidden, 1 short, 2 full; because it is static, the value outlives this component.
    /// </summary>
    private static int state = 0;

    string m_ServerStat;
    public override void OnDebugStat(GameMessages.RpcDebugStat msg)
    {
        m_ServerStat = msg.stat;
    }

    void UpdateText(string info)
    {
        m_Text.text = info;
    }

    /// <summary>
    /// Returns 0 when no local player controller exists, as do the width and visual length helpers.
    /// </summary>
    float GetSlitherLength()
    {
        if (PlayerController.Inst != null)
            return PlayerController.Inst.SlitherBody.Length;
        return 0f;
    }

    /// <summary>
    /// Sums the straight distances between consecutive body points; e.g. points (0,0), (3,4),
    /// (3,10) give 5 + 6 = 11, and fewer than two points give 0.
    /// </summary>
    float GetVisualLength()
    {
        if (PlayerController.Inst != null)
        {
            float length = 0f;
            var posList = PlayerController.Inst.SlitherBody.PosList;
            for (int i = 1; i < posList.Count; ++i)
            {
                length += Vector2.Distance(posList[i], posList[i - 1]);
            }
            return length;
        }

        return 0f;
    }

    float GetSlitherWidth()
    {
        if (PlayerController.Inst != null)
            return PlayerController.Inst.SlitherBody.Width;
        return 0f;
    }

    public void ToggleShow()
    {
        // Cycles 0 to 1 to 2 and back; e.g. state 2 becomes (2 + 1) % 3 = 0, which hides the
        // overlay.
        state = (state + 1) % 3;
    }
}

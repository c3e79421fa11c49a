/*
 * Keeps client-side copies of snake body paths sent by the server. SlitherBodyDataManager routes
 * each RPC to a SlitherBodyData, matched by global id either directly or through the byte local id
 * that the _2 base sync records. Base syncs create bodies; factor syncs only update bodies that
 * already exist. Each SlitherBodyData keeps fixed-point points, scaled by 256, in m_BaseInfo. It
 * rebuilds them from delta-compressed base messages or steps them forward from head updates, then
 * mirrors them divided by 256 into m_BaseInfoFloat, which BaseInfo exposes. For each snake, a base
 * sync must arrive before its factor syncs can take effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Points run from the head at index 0 toward the tail. SlitherBodyData keeps one copy in fixed
/// point and one in world units.
/// </summary>
public class StructBodyBaseInfo
{
    public uint id;
    public List<Vector2> points;
    public Vector2 speed;
    public float width;
}
public class SlitherBodyData
{
    private StructBodyBaseInfo m_BaseInfo;
    private StructBodyBaseInfo m_BaseInfoFloat;
    /// <summary>
    /// Starting capacity for both point lists, so bodies of up to 128 points fill without
    /// regrowing.
    /// </summary>
    private const int cache = 128;
    private const int m_scale = 256;
    private bool m_bShowLog;

    public SlitherBodyData()
    {
        m_BaseInfo = new StructBodyBaseInfo();
        m_BaseInfo.points = new List<Vector2>(cache);
        m_BaseInfoFloat = new StructBodyBaseInfo();
        m_BaseInfoFloat.points = new List<Vector2>(cache);
    }

    /// <summary>
    /// Copies id, speed and width as they are and rebuilds the list by dividing each point by 256,
    /// so (512, -128) becomes (2, -0.5). The target list is cleared and refilled, so BaseInfo keeps
    /// handing out the same list object.
    /// </summary>
    private void Short2Float(StructBodyBaseInfo shortInfo, ref StructBodyBaseInfo floatInfo)
    {
        floatInfo.id = shortInfo.id;
        floatInfo.speed = shortInfo.speed;
        floatInfo.width = shortInfo.width;
        floatInfo.points.Clear();
        for (int i = 0; i < shortInfo.points.Count; i++)
        {
            floatInfo.points.Add(shortInfo.points[i] / 256f);
        }
    }

    /// <summary>
    /// Full resync: Decode rebuilds the fixed-point body from scratch, and the float copy is then
    /// refreshed. This message type sets no speed or width, so those keep earlier values.
    /// </summary>
    public void Sync(GameMessages.SlitherBodyBaseInfoCompressed compressedInfo)
    {
        if (m_bShowLog && m_BaseInfo != null && LocalPlayerDatabase.IsNpc(compressedInfo.id))
        {
            ShowFlowStat(m_BaseInfoFloat.points, ID.ToString() + " old:");
        }

        m_BaseInfo.id = compressedInfo.id;
        m_BaseInfo.points.Clear();

        Decode(compressedInfo, ref m_BaseInfo);
        Short2Float(m_BaseInfo, ref m_BaseInfoFloat);

        if (m_bShowLog && LocalPlayerDatabase.IsNpc(m_BaseInfo.id))
        {
            ShowFlowStat(m_BaseInfoFloat.points, ID.ToString() + " new:");
        }
    }
    /// <summary>
    /// Same as the other base sync, but also takes speed and width from the message.
    /// </summary>
    public void Sync(GameMessages.SlitherBodyBaseInfoCompressed_2 compressedInfo)
    {
        if (m_bShowLog && m_BaseInfo != null && LocalPlayerDatabase.IsNpc(compressedInfo.id))
        {
            ShowFlowStat(m_BaseInfoFloat.points, ID.ToString() + " old:");
        }
        
        m_BaseInfo.id = compressedInfo.id;
        m_BaseInfo.speed = compressedInfo.speed;
        m_BaseInfo.width = compressedInfo.width;
        m_BaseInfo.points.Clear();

        Decode(compressedInfo, ref m_BaseInfo);
        Short2Float(m_BaseInfo, ref m_BaseInfoFloat);

        if (m_bShowLog && LocalPlayerDatabase.IsNpc(m_BaseInfo.id))
        {
            ShowFlowStat(m_BaseInfoFloat.points, ID.ToString() + " new:");
        }
    }
    /// <summary>
    /// Incremental update: Move steps the fixed-point body, then the whole float copy is rebuilt.
    /// </summary>
    public void Sync(GameMessages.SlitherBodyFactorsInfo info)
    {
        Move(info);
        Short2Float(m_BaseInfo, ref m_BaseInfoFloat);
    }
    /// <summary>
    /// A lone entry with point count 0 is a head-only update: just the head is replaced in both
    /// copies, skipping Move and the full rebuild. With an empty body, only speed and width change.
    /// Any other message stores speed and width and runs Move.
    /// </summary>
    public void Sync(GameMessages.SlitherBodyFactorsInfo_2 info)
    {
        if (info.headAndPCounts.Length == 1 && info.headAndPCounts[0].pointsCount == 0)
        {
            m_BaseInfo.speed = info.speed;
            m_BaseInfo.width = info.width;

            if (m_BaseInfo.points.Count > 0)
            {
                m_BaseInfo.points[0] = info.headAndPCounts[0].head;
                m_BaseInfoFloat.points[0] = m_BaseInfo.points[0] / 256f;
            }
        }
        else
        {
            m_BaseInfo.speed = info.speed;
            m_BaseInfo.width = info.width;

            Move(info);
            Short2Float(m_BaseInfo, ref m_BaseInfoFloat);
        }
        
    }
    public StructBodyBaseInfo BaseInfo
    {
        get { return m_BaseInfoFloat; }
    }

    /// <summary>
    /// Treats each head as one step, and skips the step when the first head equals the current
    /// head. Otherwise every point moves frameStep of the way toward its predecessor, the new head
    /// is written, and pointsCounts[j], when present, resizes the body. Example with frameStep 0.5:
    /// body (20,0),(0,0) and next head (30,0) gives (30,0),(10,0).
    /// </summary>
    private void Move(GameMessages.SlitherBodyFactorsInfo info)
    {
        if (m_BaseInfo == null || info.heads.Length == 0)
        {
            return;
        }

        float frame = GameRuntimeMP.SceneInitialize.frameStep;

        for (int j = 0; j < info.heads.Length; j++)
        {
            List<Vector2> points = m_BaseInfo.points;
            //info.heads 和 points都是定点数
            if (j == 0 && info.heads[0] == points[0])
            {
                continue;
            }
            // Runs from tail to head so each point reads its predecessor before that one has
            // moved, following the body's previous shape.
            for (int i = points.Count - 1; i > 0; i--)
            {
                Vector2 point1 = points[i];
                Vector2 point2 = points[i - 1];
                Vector2 dif = point2 - point1;

                // Pairs closer than squared distance 6.5536 stay put. Moved points are floored to
                // whole fixed-point units, so (10.5, -2.5) becomes (10, -3).
                if (dif.sqrMagnitude > 6.5536f)
                {
                    points[i] = FormatVector2(point1 + dif * frame);
                }
            }
            points[0] = info.heads[j];

            // Heads beyond the count array still move the body but never resize it.
            if (info.pointsCounts.Length <= j)
            {
                continue;
            }

            // Growth adds just one copy of the tail point per step, however large the target. A
            // count of 0 leaves the length alone, and a smaller count truncates the body to it.
            if (info.pointsCounts[j] > points.Count)
            {
                points.Add(points[points.Count - 1]);
            }
            else if (info.pointsCounts[j] < points.Count && info.pointsCounts[j] > 0)
            {
                points.RemoveRange((int)info.pointsCounts[j], points.Count - info.pointsCounts[j]);
            }

            if (m_bShowLog && LocalPlayerDatabase.IsNpc(info.id))
            {
                Short2Float(m_BaseInfo, ref m_BaseInfoFloat);

                ShowFlowStat(m_BaseInfoFloat.points, ID.ToString() + " " + info.pointsCounts[j].ToString() + " calf:");
                ShowFlowStat(m_BaseInfo.points, ID.ToString() + " " + info.pointsCounts[j].ToString() + " cali:");
            }
        }
    }
    /// <summary>
    /// Same stepping as the other Move, taking each head and its count from one entry.
    /// </summary>
    private void Move(GameMessages.SlitherBodyFactorsInfo_2 info)
    {
        if (m_BaseInfo == null || info.headAndPCounts.Length == 0)
        {
            return;
        }

        float frame = GameRuntimeMP.SceneInitialize.frameStep;

        for (int j = 0; j < info.headAndPCounts.Length; j++)
        {
            List<Vector2> points = m_BaseInfo.points;
            //info.heads 和 points都是定点数
            if (j == 0 && info.headAndPCounts[0].head == points[0])
            {
                continue;
            }

            for (int i = points.Count - 1; i > 0; i--)
            {
                Vector2 point1 = points[i];
                Vector2 point2 = points[i - 1];
                Vector2 dif = point2 - point1;

                if (dif.sqrMagnitude > 6.5536f)
                {
                    points[i] = FormatVector2(point1 + dif * frame);
                }
            }
            points[0] = info.headAndPCounts[j].head;

            if (info.headAndPCounts.Length <= j)
            {
                continue;
            }

            if (info.headAndPCounts[j].pointsCount > points.Count)
            {
                points.Add(points[points.Count - 1]);
            }
            else if (info.headAndPCounts[j].pointsCount < points.Count && info.headAndPCounts[j].pointsCount > 0)
            {
                points.RemoveRange((int)info.headAndPCounts[j].pointsCount, points.Count - info.headAndPCounts[j].pointsCount);
            }

            if (m_bShowLog)
            {
                Short2Float(m_BaseInfo, ref m_BaseInfoFloat);
                ShowFlowStat(m_BaseInfoFloat.points, ID.ToString() + " " + info.headAndPCounts[j].pointsCount.ToString() + " calf:");
                ShowFlowStat(m_BaseInfo.points, ID.ToString() + " " + info.headAndPCounts[j].pointsCount.ToString() + " cali:");
            }
        }
    }

    public uint ID
    {
        get { return m_BaseInfo.id; }
    }

    
    /// <summary>
    /// Floors both components, so (3.7, -0.2) becomes (3, -1).
    /// </summary>
    private Vector2 FormatVector2(Vector2 point)
    {
        point.x = FormatFloat(point.x);
        point.y = FormatFloat(point.y);

        return point;
    }
    private float FormatFloat(float value)
    {
        return Mathf.Floor(value);
    }
    /// <summary>
    /// Appends the points as one line to a fixed log file, which is created on first use. With
    /// printDiff it also appends a line of second differences of the points times 256. The writer
    /// is closed at the end of each call.
    /// </summary>
    private void ShowFlowStat(IList<Vector2> points, string titleStr, bool printDiff = false)
    {
        StreamWriter sw;
        FileInfo t = new FileInfo("D://sheshe_points.log");
        if (!t.Exists)
        {
            sw = t.CreateText();
        }
        else
        {
            sw = t.AppendText();
        }
        string info = titleStr + ":";
        for (int i = 0; i < points.Count; i++)
        {
            info = info + " (" + points[i].x + "," + points[i].y + ")";
        }
        sw.WriteLine(info);
        if (printDiff)
        {
            info = titleStr + " diff:";
            Vector2[] diffs = new Vector2[points.Count - 1];
            for (int i = 0; i < points.Count - 1; i++)
            {
                diffs[i] = (points[i + 1] - points[i]) * 256f;
            }
            for (int i = 0; i < diffs.Length - 1; i++)
            {
                info = info + " (" + (diffs[i + 1].x - diffs[i].x) + "," + (diffs[i + 1].y - diffs[i].y) + ")";
            }
            sw.WriteLine(info);
        }
        sw.WriteLine("    ");
        sw.Close();
        sw.Dispose();
    }
    /// <summary>
    /// Rebuilds the body from second-order deltas. The head and head+headLen start the list; each
    /// entry is added to a running step vector that starts at headLen, and that step is added to
    /// the last point. Example: head (0,0), headLen (10,0) and entries (1,0),(0,2) give points
    /// (0,0),(10,0),(21,0),(32,2). The running step is stored back into the message's own array at
    /// index start, which never passes i, so unread entries are not overwritten.
    /// </summary>
    private void Decode(GameMessages.SlitherBodyBaseInfoCompressed compressedInfo, ref StructBodyBaseInfo info)
    {
        info.id = compressedInfo.id;
        info.points.Clear();
        info.points.Add(compressedInfo.head);
        int start = 0;
        Vector2 headLen = compressedInfo.headLen;
        for (int i = 0; i < compressedInfo.points.Length; i++)
        {
            // An entry whose x is 127 marks an escape. The next two entries each combine into one
            // value through Decode(Vector2): x comes from the first pair and y from the second,
            // with y computed first while the third slot still holds its original pair. The result
            // is left in that third slot and used as this step's entry.
            if (compressedInfo.points[i].x == 127f)
            {
                compressedInfo.points[i + 2].y = Decode(compressedInfo.points[i + 2]);
                compressedInfo.points[i + 2].x = Decode(compressedInfo.points[i + 1]);
                i += 2;
            }
            if (start == 0)
            {
                compressedInfo.points[start] = headLen + compressedInfo.points[i];
                info.points.Add(info.points[0] + headLen);
            }
            else
            {
                compressedInfo.points[start] = compressedInfo.points[start - 1] + compressedInfo.points[i];
            }
            info.points.Add(info.points[start + 1] + compressedInfo.points[start]);
            start++;
        }
    }
    /// <summary>
    /// Same decoding as the other Decode, also copying speed and width.
    /// </summary>
    private void Decode(GameMessages.SlitherBodyBaseInfoCompressed_2 compressedInfo, ref StructBodyBaseInfo info)
    {
        info.id = compressedInfo.id;
        info.speed = compressedInfo.speed;
        info.width = compressedInfo.width;
        info.points.Clear();
        info.points.Add(compressedInfo.head);
        int start = 0;
        Vector2 headLen = compressedInfo.headLen;

        for (int i = 0; i < compressedInfo.points.Length; i++)
        {
            if (compressedInfo.points[i].x == 127f)
            {
                compressedInfo.points[i + 2].y = Decode(compressedInfo.points[i + 2]);
                compressedInfo.points[i + 2].x = Decode(compressedInfo.points[i + 1]);
                i += 2;
            }
            if (start == 0)
            {
                compressedInfo.points[start] = headLen + compressedInfo.points[i];
                info.points.Add(info.points[0]+ headLen);
            }
            else
            {
                compressedInfo.points[start] = compressedInfo.points[start - 1] + compressedInfo.points[i];
            }
            info.points.Add(info.points[start + 1] + compressedInfo.points[start]);
            start++;
        }
    }

    /// <summary>
    /// Combines a pair into one value as x*127+y, so (3, 10) gives 391.
    /// </summary>
    private float Decode(Vector2 value)
    {
        return value.x * 127f + value.y;
    }
}
/// <summary>
/// Each handler clears the caller's list and refills it with the bodies it touched, so the list
/// reflects only the latest message.
/// </summary>
public class SlitherBodyDataManager {
    private	List<SlitherBodyData> allSlithers = new List<SlitherBodyData>();
    private Dictionary<byte, uint> allSlitherIds = new Dictionary<byte, uint>();
    public SlitherBodyDataManager()
    {
    }

    /// <summary>
    /// An unmapped local id yields 0, which FindSlitherBodyData then looks up like any other id.
    /// </summary>
    public uint GetGlobalId(byte lid)
    {
        if (allSlitherIds.ContainsKey(lid))
        {
            return allSlitherIds[lid];
        }

        return 0;
    }
    /// <summary>
    /// Inserts or replaces, so a reused local id resolves to the newest global id.
    /// </summary>
    public void SetGlobalId(byte lid, uint gid)
    {
        if (!allSlitherIds.ContainsKey(lid))
        {
            allSlitherIds.Add(lid, gid);
        }
        allSlitherIds[lid] = gid;
    }
    
    public void DestroyAllSlithers()
    {
        allSlithers.Clear();
        allSlitherIds.Clear();
    }
    /// <summary>
    /// Linear search that returns the first body with the id, or null.
    /// </summary>
    public SlitherBodyData FindSlitherBodyData(uint id)
    {
        for (int i = 0; i < allSlithers.Count; i++)
        {
            if (allSlithers[i].ID == id)
            {
                return allSlithers[i];
            }
        }

        return null;
    }

    private bool ContainesSlitherID(GameMessages.SlitherBodyFactorsInfo[] data, uint id)
    {
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i].id == id)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Matches through the local id map, so a snake counts as present only while its local id is
    /// mapped.
    /// </summary>
    private bool ContainesSlitherID(GameMessages.SlitherBodyFactorsInfo_2[] data, uint id)
    {
        for (int i = 0; i < data.Length; i++)
        {
            uint gid = GetGlobalId(data[i].lid);
            if (gid == id)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Removing at i without advancing i keeps the element that slid into i from being skipped.
    /// Bodies absent from msg are dropped.
    /// </summary>
    private void RemoveSlitherBodyDatas(GameMessages.RpcSlitherBodyFactorsSync msg)
    {
        int i = 0;
        while(i < allSlithers.Count)
        {
            uint id = allSlithers[i].ID;
            if (!ContainesSlitherID(msg.slithers, id))
            {
                allSlithers.RemoveAt(i);
                continue;
            }
            i++;
        }
    }
    private void RemoveSlitherBodyDatas(GameMessages.RpcSlitherBodyFactorsSync_2 msg)
    {
        int i = 0;
        while (i < allSlithers.Count)
        {
            uint id = allSlithers[i].ID;
            if (!ContainesSlitherID(msg.slithers, id))
            {
                allSlithers.RemoveAt(i);
                continue;
            }
            i++;
        }
    }

    /// <summary>
    /// Creates bodies for unknown ids and fully resyncs each listed snake; bodies missing from the
    /// message are kept. A new body reads ID 0 until its Sync sets the id.
    /// </summary>
    public void OnSlitherBodyBaseSync(GameMessages.RpcSlitherBodyBaseSync msg, List<SlitherBodyData> slitherBodyDatas)
    {
        slitherBodyDatas.Clear();

        for (int i = 0; i < msg.slithers.Length; i++)
        {
            GameMessages.SlitherBodyBaseInfoCompressed info = msg.slithers[i];
            SlitherBodyData slither = FindSlitherBodyData(info.id);
            if (slither == null)
            {
                slither = new SlitherBodyData();
                allSlithers.Add(slither);
            }
            if (slither != null)
            {
                slither.Sync(info);
                slitherBodyDatas.Add(slither);
            } 
        }
    }
    /// <summary>
    /// Maps the byte id to the global id first, so later _2 factor messages can find this body.
    /// </summary>
    public void OnSlitherBodyBaseSync(GameMessages.RpcSlitherBodyBaseSync_2 msg, List<SlitherBodyData> slitherBodyDatas)
    {
        slitherBodyDatas.Clear();

        for (int i = 0; i < msg.slithers.Length; i++)
        {
            GameMessages.SlitherBodyBaseInfoCompressed_2 info = msg.slithers[i];
            SetGlobalId(info.lid, info.id);
            SlitherBodyData slither = FindSlitherBodyData(info.id);
            if (slither == null)
            {
                slither = new SlitherBodyData();
                allSlithers.Add(slither);
            }
            if (slither != null)
            {
                slither.Sync(info);
                slitherBodyDatas.Add(slither);
            }
        }
    }
    /// <summary>
    /// Only bodies created by an earlier base sync are updated; unknown ids are skipped.
    /// </summary>
    public void OnSlitherBodyFactorsSync(GameMessages.RpcSlitherBodyFactorsSync msg, List<SlitherBodyData> slitherBodyDatas)
    {
        slitherBodyDatas.Clear();

        for (int i = 0; i < msg.slithers.Length;i++ )
        {
            GameMessages.SlitherBodyFactorsInfo info = msg.slithers[i];
            SlitherBodyData slither = FindSlitherBodyData(info.id);
            if (slither != null)
            {
                slither.Sync(info);
                slitherBodyDatas.Add(slither);
            }
        }
    }
    /// <summary>
    /// The snake is looked up through its byte id, which only an earlier _2 base sync maps.
    /// </summary>
    public void OnSlitherBodyFactorsSync(GameMessages.RpcSlitherBodyFactorsSync_2 msg, List<SlitherBodyData> slitherBodyDatas)
    {
        slitherBodyDatas.Clear();

        for (int i = 0; i < msg.slithers.Length; i++)
        {
            GameMessages.SlitherBodyFactorsInfo_2 info = msg.slithers[i];
            uint gid = GetGlobalId(info.lid);
            SlitherBodyData slither = FindSlitherBodyData(gid);
            if (slither != null)
            {
                slither.Sync(info);
                slitherBodyDatas.Add(slither);
            }
        }
    }

    /// <summary>
    /// Same logging as SlitherBodyData.ShowFlowStat, without the difference line.
    /// </summary>
    private void ShowFlowStat(IList<Vector2> points, string titleStr)
    {
        StreamWriter sw;
        FileInfo t = new FileInfo("D://sheshe_points.log");
        if (!t.Exists)
        {
            sw = t.CreateText();
        }
        else
        {
            sw = t.AppendText();
        }
        string info = titleStr + ":";
        for (int i = 0; i < points.Count; i++)
        {
            info = info + " (" + points[i].x + "," + points[i].y + ")";
        }
        sw.WriteLine(info);
        sw.Close();
        sw.Dispose();
    }
}

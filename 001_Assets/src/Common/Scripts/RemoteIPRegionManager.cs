/*
 * Looks up region details for an IP address from a remote query service. It caches the result per
 * IP and gathers callers that ask for the same IP while a request is running. Acquire answers from
 * m_Cache, joins the list in m_Pending, or creates that list and starts DownloadRegion on the
 * lazily created singleton. DownloadRegion reads the reply in one of two ways: with Parse126Text,
 * which maps raw byte pairs through a text table, or as JSON whose ids FilterRegionInfo turns into
 * names. It then calls the waiting callbacks and removes the pending entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RemoteIPRegionManager : MonoBehaviour
{
    private Dictionary<string, string> m_CountryMap;
    private Dictionary<string, string> m_ProvinceMap;
    private bool m_InitRegionMap;

    private static RemoteIPRegionManager _inst;

    private Dictionary<string,RegionInfoSimply> m_Cache = new Dictionary<string, RegionInfoSimply>();
    /// <summary>
    /// An entry exists only while a request for that IP is running; Acquire creates it before
    /// starting DownloadRegion, which relies on finding it.
    /// </summary>
    private Dictionary<string, List<Delegates.ObjectCallback<RegionInfoSimply>>> m_Pending 
        = new Dictionary<string, List<Delegates.ObjectCallback<RegionInfoSimply>>>();

    private const int s_MaxTryCount = 3;

    public static RemoteIPRegionManager Inst
    {
        get
        {
            // Created on first access on its own GameObject that is kept across scene loads, so
            // coroutines it runs survive a scene change.
            if (_inst == null)
            {
                GameObject o = new GameObject("RemoteIPRegionManager");
                DontDestroyOnLoad(o);

                _inst = o.AddComponent<RemoteIPRegionManager>();
            }

            return _inst;
        }
    }

    const string s_queryCmd = "https://ip.ws.126.net/ipquery?ip=";

    private void InitRegionMap()
    {
        if (m_InitRegionMap)
        {
            return;
        }

        m_CountryMap = new Dictionary<string, string>();
        m_ProvinceMap = new Dictionary<string, string>();

        // Type 1 rows fill the country map and type 2 rows fill the province map; other types are
        // skipped, and a repeated Id makes Add throw.
        foreach (RegionMapInfo item in LocalResources.RegionMap)
        {
            if (item.Type == 1)
			{
				m_CountryMap.Add(item.Id,item.Name);
			}else if (item.Type == 2)
			{
			    m_ProvinceMap.Add(item.Id,item.Name);
			}
        }
        m_InitRegionMap = true;
    }


    private bool s_Use126 = true;

    #region private method
    private RegionInfo FilterRegionInfo(RegionInfo info)
    {
        if (!m_InitRegionMap)
        {
            InitRegionMap();
        }
        if (m_CountryMap.ContainsKey(info.country_id))
        {
            info.country = m_CountryMap[info.country_id];
        }

        if (m_ProvinceMap.ContainsKey(info.region_id))
        {
            info.region = m_ProvinceMap[info.region_id];
        }

        return info;
    }

    private IEnumerator DownloadRegion(string ip)
    {
        string url = s_queryCmd + ip;

        using(WWW www = new WWW(url))
        {
            yield return www;
            // On a transport error the waiting callbacks are dropped uncalled and the entry is
            // removed, so the next Acquire for this IP sends a new request.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debugger.LogWarning("RemoteIPRegionManager:" + www.error);
                m_Pending.Remove(ip);
                yield break;
            }

            string json = www.text;
            if (json != null)
            {
                bool parseSucc = false;
                if (s_Use126)
                    {
                        RegionInfoSimply regionInfo = Parse126Text(www.bytes);
                        if (regionInfo != null)
                        {
                            m_Cache[ip] = regionInfo;
                            parseSucc = true;
                        } 
                    }
                    else
                    {
                        RegionInfoResponse response = JsonUtility.FromJson<RegionInfoResponse>(json);
                        if (response.code == 0)
                        {
                            response.data = FilterRegionInfo(response.data);
                            string nameText = response.data.country + " " + response.data.region;
                            string areaId = response.data.region_id;
                            string subAreaId = response.data.city_id.ToString();
                            m_Cache[ip] = new RegionInfoSimply(nameText, areaId, subAreaId);
                            parseSucc = true;
                        }
                    }


                // Callbacks run only after a successful parse; otherwise they are cleared uncalled
                // and nothing is cached.
                List<Delegates.ObjectCallback<RegionInfoSimply>> pendings = m_Pending[ip];
                for (int i = 0; i < pendings.Count; i++)
                {
                    if (parseSucc)
                        pendings[i](m_Cache[ip]);
                }
                pendings.Clear();
            }

            m_Pending.Remove(ip);
        }
    }   

    private Dictionary<string, string> m_GBKRegion;
    private RegionInfoSimply Parse126Text(byte[] data)
    {
        // The pair table comes from the GBKRegion text asset on first use; lines are "key:value",
        // Trim drops a trailing carriage return, and lines that do not split into exactly two
        // parts are skipped.
        if (m_GBKRegion == null)
        {
            m_GBKRegion = new Dictionary<string, string>();
            TextAsset txt = DynamicResources.Load<TextAsset>("GBKRegion");
            string[] all = txt.text.Split('\n');
            for (int i = 0; i < all.Length; i++)
            {
                if(string.IsNullOrEmpty(all[i]))
                {
                    continue;
                }
                string[] splits = all[i].Trim().Split(':');
                if (splits.Length == 2)
                {
                    m_GBKRegion[splits[0]] = splits[1];
                }
            }
        }

        // ASCII decoding gives one char per byte, so indexes found in text are also offsets into
        // data.
        string text = System.Text.Encoding.ASCII.GetString(data);
        int lo = text.IndexOf("lo=");
        if (lo < 0)
        {
            return null;
        }
        int lc = text.IndexOf("\",");
        if (lc < 0)
        {
            return null;
        }
        // Skips "lo=" and the opening quote; lc then becomes the byte length of the value, which
        // ends at the first quote-comma.
        lo = lo + 4;
        lc -= lo;
        if (lc <= 0)
        {
            return null;
        }

        string nameText = string.Empty;
        string areaId= string.Empty;
        // Bytes are read in pairs and looked up as "first-second", and any unknown pair fails the
        // whole parse. areaId appends both bytes as three-digit decimals, so bytes 65 and 7 add
        // "065007".
        for (int i = 0; i < lc; i+=2)
        {
            string key = data[lo + i].ToString() + "-" + data[lo + i +1].ToString();
            if (!m_GBKRegion.ContainsKey(key))
            {
                return null;
            }
            nameText += m_GBKRegion[key];
            areaId += string.Format("{0:D3}{1:D3}", data[lo + i], data[lo + i + 1]);
        }



        string subAreaId = string.Empty;
        // The optional "lc=" value, ending at the first quote-semicolon, is encoded into subAreaId
        // the same way but without a table lookup; it stays empty when a marker is missing.
        int la = text.IndexOf("lc=");
        int ld = text.IndexOf("\";");
        if (la > 0 && ld > 0)
        {
            la = la + 4;
            ld = ld - la;
            for (int i = 0; i < ld; i += 2)
            {
                subAreaId += string.Format("{0:D3}{1:D3}",data[la + i],data[la + i + 1]);
            }
        }

        if (nameText != null)
        {
            RegionInfoSimply info = new RegionInfoSimply("中国 " + nameText, areaId, subAreaId);
            return info;
        }

        return null;
    }

    #endregion

    #region public method
    public void Acquire(string ip, Delegates.ObjectCallback<RegionInfoSimply> onComplete)
    {
        // For a cached IP, onComplete is called before Acquire returns; otherwise it is called
        // later from the coroutine, or not at all if the request or parse fails.
        if (m_Cache.ContainsKey(ip))
        {
            onComplete(m_Cache[ip]);
        }
        else if (m_Pending.ContainsKey(ip))
        {
            m_Pending[ip].Add(onComplete);
        }
        else
        {
            List<Delegates.ObjectCallback<RegionInfoSimply>> pendings = new List<Delegates.ObjectCallback<RegionInfoSimply>>();
            pendings.Add(onComplete);
            m_Pending.Add(ip, pendings);

            StartCoroutine(DownloadRegion(ip));
        }
    }
    #endregion
}

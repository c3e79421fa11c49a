/*
 * Chooses which HTTP base URL messages go to. Initialize parses route XML into a default URL (the
 * root "name" attribute), a list of PingItems from children with a url, and a
 * country-code-to-server map from children with a code and a nonzero server. PingDone collects
 * successful pings and keeps the fastest one. GetURL then returns, in order, the default URL for
 * server-path requests, a cached base URL, the fastest ping's URL, or the default, and caches
 * whichever it chose. Initialize must run before Inst is used, and calling it again replaces Inst.
 */
using UnityEngine;
using System;
using Protocal;
using System.Security;
using Mono.Xml;
using System.Collections.Generic;
public class GameMessageRoute
{
	private string m_DefulatURL;
	private string m_BasePingUrl = null;
	private PingItem m_BasePing = null;
	
	public static GameMessageRoute Inst = null ;
	
	private List<PingItem> m_Route = new List<PingItem>();
	private List<PingItem> m_Pings = new List<PingItem>();
	
	private Dictionary<string,int> m_CountryServer = new Dictionary<string, int>();
	
	public static void Initialize(string routeXML)
	{
		Inst = new GameMessageRoute () ;
		SecurityParser xmlparse = new SecurityParser () ;
		xmlparse.LoadXml (routeXML) ;
		SecurityElement rootNode = xmlparse.ToXml () ;
		// Without a root element, Inst stays with no default URL and empty lists.
		if (null == rootNode)
			return ;
		
		Inst.m_DefulatURL = rootNode.Attribute("name") ;
		
		if(null == rootNode.Children)
			return ;
		foreach(SecurityElement child in rootNode.Children)
		{
			string url = child.Attribute("url") ;
			string ip = child.Attribute("ip");
			if(url != null && url != string.Empty)
            {
                PingItem item = new PingItem();
                item.ip = ip;
                item.url = url;
                Inst.m_Route.Add(item);
			}
			
			string countryCode = child.Attribute("code");
			// Convert.ToInt32 returns 0 for a missing attribute, so that child adds no country
			// entry. Non-numeric text throws a FormatException.
			int server = Convert.ToInt32(child.Attribute ("server"));
			
			if(countryCode != null && countryCode != string.Empty && server != 0) {
				// Dictionary.Add throws ArgumentException if the same country code appears twice.
				Inst.m_CountryServer.Add(countryCode, server);
			}
			
		} 
	}
	
	public int GetDefaultServer(string code = "")
	{
		//find the server by country code
		int server = 0;
		// Unknown codes, including the default empty string, return 0. A null code makes
		// TryGetValue throw ArgumentNullException.
		if(m_CountryServer.TryGetValue(code, out server)) {
			return server;
		}
		
		return 0;
	}
	
	public string BaseUrl
	{
		set{
			// A non-empty value overrides the ping choice in GetURL. A null or empty value lets
			// GetURL fall back to the ping or default URL.
			m_BasePingUrl = value;
		}
	}
	
	//获取base服务器列表
	public string GetURL(UInt16 msgID = 0)
	{ 
		// Server-path requests always go to the default URL, whatever base URL is cached.
		if(msgID == (ushort)PROTOCAL.HttpRequestServerPath) {
			return m_DefulatURL;
		}
		
		if(m_BasePingUrl != null && string.Empty != m_BasePingUrl){
			return m_BasePingUrl;
		}
		
		if( m_BasePing != null){
			// The URL is cached here, so PingDone results arriving later no longer change what
			// GetURL returns.
			m_BasePingUrl = m_BasePing.url ;
			return m_BasePing.url;
		}
		
		// Caching the default also fixes it for later calls, even if pings finish afterwards.
		m_BasePingUrl = m_DefulatURL;
		
		return m_DefulatURL;
	}
	
	
	public bool HasBaseUrl
	{
		get{
			return null != m_BasePing;
		}
	}
	
	public List<PingItem> Route
	{
		get{
			return m_Route ;
		}
	}
	
	public List<PingItem> Pings
	{
		get{
			return m_Pings ;
		}
	}
	
	public void PingDone(PingItem pingItem)
	{
		// Pings with a negative time are left out of the list.
		if( pingItem.ping.time >= 0 )
			m_Pings.Add (pingItem) ;
		
		// Keeps the entry with the lowest time. For example, after pings of 80 and then 30, the
		// first call sets the base to 80 and the second replaces it with 30.
		foreach(PingItem item in m_Pings)
		{
			if( m_BasePing == null )
			{
				m_BasePing = pingItem ;
			}
			else if ( m_BasePing.ping.time > item.ping.time)
			{
				m_BasePing  = item ;
			}
		}
		
	}
	
	public static bool IsReleaseEnvironment = true;
}

/// <summary>
/// 连接地址
/// </summary>
public class PingItem
{
	public string url;
	public string ip;
	public Ping ping;
}

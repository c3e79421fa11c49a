/*
 * Runs once, from Start, as a coroutine: fetch the list, parse it, compare it with the hashes kept
 * on disk, wait for ConfirmDownload, then fetch each changed bundle in turn. Every path ends in
 * exactly one of Complete (OnComplete) or Fail (OnError and Break). The kept-hash file is
 * rewritten after each bundle, so an interrupted update resumes where it stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// The loading scene's asset updater. It asks its update address for the list of asset bundles, compares it
// with the copies kept under persistentDataPath, asks to confirm the size to download, downloads with progress
// and completes. The list is text, one entry a line:
//   release 0|1          whether the game server is the release one (IsReleaseEnvironment)
//   server URL           a game server address that overrides both (OverrideServer)
//   bundle NAME SIZE HASH  an asset bundle, fetched from the update address + "/" + NAME
public class AssetBundleUpdater : MonoBehaviour
{
	/// <summary>
	/// Trailing slashes are trimmed before use; if this is empty, the update completes at once
	/// without any request.
	/// </summary>
	public string m_UpdateURL;

	/// <summary>
	/// Also names the local file under LocalFolder that keeps one "NAME HASH" line for each bundle
	/// already saved.
	/// </summary>
	public string m_ListName = "assetbundles.txt";

	public Action<string> OnError;

	public Action<float> OnProgress;

	public Action OnComplete;

	/// <summary>
	/// Gets the sum of the SIZE column of the bundles to fetch; the coroutine then waits frame by
	/// frame until ConfirmDownload is called, whether or not a handler is set.
	/// </summary>
	public Action<int> OnDownloadConfirm;

	/// <summary>
	/// Arguments are the sizes downloaded so far and the total, both summed from the list's SIZE
	/// column.
	/// </summary>
	public Action<int, int> OnDownloadProgress;

	private bool m_DownloadConfirmed;

	private class BundleInfo
	{
		public string name;

		public int size;

		public string hash;
	}

	public bool IsReleaseEnvironment
	{
		get;
		private set;
	}

	public string OverrideServer
	{
		get;
		private set;
	}

	/// <summary>
	/// Set only by Fail and never cleared.
	/// </summary>
	public bool Break
	{
		get;
		private set;
	}

	private string LocalFolder
	{
		get { return Path.Combine(Application.persistentDataPath, "AssetBundles"); }
	}

	/// <summary>
	/// These defaults hold unless the fetched list has release or server lines.
	/// </summary>
	private void Awake()
	{
		IsReleaseEnvironment = true;
		OverrideServer = string.Empty;
	}

	private void Start()
	{
		StartCoroutine(UpdateBundles());
	}

	public void ConfirmDownload()
	{
		m_DownloadConfirmed = true;
	}

	private IEnumerator UpdateBundles()
	{
		Progress(0f);
		if (string.IsNullOrEmpty(m_UpdateURL))
		{
			Complete();
			yield break;
		}
		string baseUrl = m_UpdateURL.TrimEnd('/');
		WWW list = new WWW(baseUrl + "/" + m_ListName);
		yield return list;
		if (!string.IsNullOrEmpty(list.error))
		{
			Fail(list.error);
			yield break;
		}
		List<BundleInfo> remote = ParseList(list.text);
		Dictionary<string, string> kept = ReadKept();
		List<BundleInfo> toDownload = new List<BundleInfo>();
		int totalSize = 0;
		for (int i = 0; i < remote.Count; i++)
		{
			string hash;
			// A bundle is fetched again if it has no kept hash, its hash changed, or its file is
			// gone.
			if (!kept.TryGetValue(remote[i].name, out hash) || hash != remote[i].hash || !File.Exists(Path.Combine(LocalFolder, remote[i].name)))
			{
				toDownload.Add(remote[i]);
				totalSize += remote[i].size;
			}
		}
		if (toDownload.Count == 0)
		{
			Complete();
			yield break;
		}
		// Cleared before asking, so a confirmation left over from earlier cannot skip the wait.
		m_DownloadConfirmed = false;
		if (OnDownloadConfirm != null)
		{
			OnDownloadConfirm(totalSize);
		}
		while (!m_DownloadConfirmed)
		{
			yield return null;
		}
		Directory.CreateDirectory(LocalFolder);
		int downloaded = 0;
		for (int i = 0; i < toDownload.Count; i++)
		{
			BundleInfo bundle = toDownload[i];
			WWW www = new WWW(baseUrl + "/" + bundle.name);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Fail(www.error);
				yield break;
			}
			File.WriteAllBytes(Path.Combine(LocalFolder, bundle.name), www.bytes);
			kept[bundle.name] = bundle.hash;
			// Saving after each bundle means a later failure keeps the bundles already written;
			// the next run skips them.
			WriteKept(kept);
			downloaded += bundle.size;
			if (OnDownloadProgress != null)
			{
				OnDownloadProgress(downloaded, totalSize);
			}
			// Progress counts bundles, not bytes: with 3 bundles it reports 0.33, 0.67, then 1.
			Progress((float)(i + 1) / toDownload.Count);
		}
		Complete();
	}

	private List<BundleInfo> ParseList(string text)
	{
		List<BundleInfo> bundles = new List<BundleInfo>();
		string[] lines = text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			// Trim drops a trailing '\r', and runs of spaces or tabs count as one separator; lines
			// with fewer than two words are ignored.
			string[] words = lines[i].Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 2)
			{
				continue;
			}
			if (words[0] == "release")
			{
				// Any value other than "0" means release; a later line overrides an earlier one.
				IsReleaseEnvironment = words[1] != "0";
			}
			else if (words[0] == "server")
			{
				OverrideServer = words[1];
			}
			else if (words[0] == "bundle" && words.Length >= 4)
			{
				BundleInfo bundle = new BundleInfo();
				bundle.name = words[1];
				// If SIZE is not a number, the size stays 0.
				int.TryParse(words[2], out bundle.size);
				bundle.hash = words[3];
				bundles.Add(bundle);
			}
		}
		return bundles;
	}

	private Dictionary<string, string> ReadKept()
	{
		Dictionary<string, string> kept = new Dictionary<string, string>();
		string path = Path.Combine(LocalFolder, m_ListName);
		if (!File.Exists(path))
		{
			return kept;
		}
		string[] lines = File.ReadAllLines(path);
		for (int i = 0; i < lines.Length; i++)
		{
			string[] words = lines[i].Split(' ');
			// Only lines of exactly two space-separated words are kept.
			if (words.Length == 2)
			{
				kept[words[0]] = words[1];
			}
		}
		return kept;
	}

	private void WriteKept(Dictionary<string, string> kept)
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> pair in kept)
		{
			lines.Add(pair.Key + " " + pair.Value);
		}
		File.WriteAllLines(Path.Combine(LocalFolder, m_ListName), lines.ToArray());
	}

	private void Progress(float progress)
	{
		if (OnProgress != null)
		{
			OnProgress(progress);
		}
	}

	private void Complete()
	{
		// Progress is always set to 1 before OnComplete, even when nothing was downloaded.
		Progress(1f);
		if (OnComplete != null)
		{
			OnComplete();
		}
	}

	private void Fail(string error)
	{
		Break = true;
		if (OnError != null)
		{
			OnError(error);
		}
	}
}

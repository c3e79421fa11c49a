/*
 * Maps each URL to a file in a Cache folder under persistentDataPath, and writes or deletes that
 * file. Callers take the path from GetCachePath and pass it to Cache or Delete. Nothing here reads
 * a file back.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Downloaded files kept under persistentDataPath, each named by a hash of its URL.
/// </summary>
public class LocalStorageManager
{
    private static LocalStorageManager m_Inst;

    public static LocalStorageManager Inst
    {
        get
        {
            if (m_Inst == null)
                m_Inst = new LocalStorageManager();
            return m_Inst;
        }
    }

    private string CacheFolder
    {
        get { return Path.Combine(Application.persistentDataPath, "Cache"); }
    }

    public string GetCachePath(string url)
    {
        StringBuilder name = new StringBuilder();
        // The file name is the 16-byte MD5 of the URL's UTF-8 bytes in lowercase hex, so it is 32
        // characters long and the same for the same URL.
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(url));
            for (int i = 0; i < hash.Length; i++)
                name.Append(hash[i].ToString("x2"));
        }
        return Path.Combine(CacheFolder, name.ToString());
    }

    public void Cache(string path, byte[] data)
    {
        try
        {
            // GetCachePath does not create the Cache folder, so it is created here on the first
            // write. An IOException from the write is logged as a warning rather than thrown.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }
        catch (IOException e)
        {
            Debugger.LogWarning("LocalStorageManager.Cache " + path + ": " + e.Message);
        }
    }

    public void Delete(string path)
    {
        // A path with no file is skipped, so deleting twice is harmless.
        if (File.Exists(path))
            File.Delete(path);
    }
}

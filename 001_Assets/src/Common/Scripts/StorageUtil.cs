using System.IO;
using UnityEngine;

public static class StorageUtil
{
    /// <summary>Free space, in MB, on the drive that holds persistentDataPath.</summary>
    public static long GetAvailableStorageMB()
    {
        string root = Path.GetPathRoot(Path.GetFullPath(Application.persistentDataPath));
        return new DriveInfo(root).AvailableFreeSpace / (1024 * 1024);
    }
}

/*
 * Declares the download result codes: a DownloadError reason and a pass-or-fail DownloadStatus.
 */
using UnityEngine;

namespace StarCraft.Download
{
    public enum DownloadError
    {
        None = 0,
        NetworkDisconnect = 1,
        ServerMaintenance = 2,
        DiskFull = 3,
        Timeout = 4,
        Unknown = 5,
    }

    public enum DownloadStatus
    {
        Fail = 0,
        Complete,
    }
}

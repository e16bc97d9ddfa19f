/*
 * Declares internal enums for download errors, outcome and per-item status, visible only within
 * this assembly.
 */
namespace Assets.Scripts.Launcher
{
    internal enum ContentDownloadError
    {
        GameServerInMaintenance,
        ClientOutOfDate,
        BundleCheckOnlineError,
        PatchCorrupted,
        InvalidFilename,
        FileDownloadFailed,
        NotEnoughSpaceLeftOnDevice
    }
    internal enum ContentDownloadOutcome
    {
        full,
        /// <summary>
        /// The @ lets the contextual keyword partial serve as the member's name.
        /// </summary>
        @partial,
        startfailure
    }
    internal enum DownloadStatus
    {
        Pending,
        Downloading,
        Complete
    }
}

/*
 * Delegate shape for reporting a progress value for an id, with a bool callback.
 */
namespace GooglePlayGames.Native
{
    using System;

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}

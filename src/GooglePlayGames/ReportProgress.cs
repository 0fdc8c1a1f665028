/*
 * Delegate taking an id, a double progress value, and a bool completion callback.
 */
using System;
namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}

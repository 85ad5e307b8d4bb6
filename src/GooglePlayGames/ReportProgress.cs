/*
 * Delegate that reports progress for an id and hands a bool result to a callback.
 */
using System;
using GooglePlayGames;

namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}

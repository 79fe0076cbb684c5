// Stand-in for Unity Ads (UnityEngine.Advertisements): a plain ad service that shows nothing and
// reports every ad as finished. shows keeps the options of each Show for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		public static readonly List<ShowOptions> shows = new List<ShowOptions>();
		public static bool isSupported => true;
		public static bool allowPrecache;

		public static void Initialize(string appId, bool testMode) => initialized = true;
		public static bool isReady() => initialized;

		public static void Show(string zoneId, ShowOptions options)
		{
			shows.Add(options);
			options.resultCallback?.Invoke(ShowResult.Finished);
		}

		internal static void Reset()
		{
			initialized = false;
			shows.Clear();
		}
	}
}

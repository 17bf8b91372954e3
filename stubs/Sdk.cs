// Stand-ins for the tracking SDKs (Partytrack, IGAWorks, AdtechStudio): no SDK here, each call
// prints "sdk: ..."; the AdtechStudio report carries the values that were set before it.
using System;
using System.Collections.Generic;
using System.Linq;

public static class Partytrack
{
	public static void start(int appId, string appKey) { Console.WriteLine("sdk: Partytrack start {0} {1}", appId, appKey); }
}

namespace IgaworksUnityAOS
{
	public static class IgaworksUnityPluginAOS
	{
		public static void InitPlugin() { Console.WriteLine("sdk: IGAWorks init"); }

		public static class Common
		{
			public static void startApplication() { Console.WriteLine("sdk: IGAWorks start application"); }
			public static void startSession() { Console.WriteLine("sdk: IGAWorks start session"); }
		}
	}
}

public static class AdtechStudioPlugin
{
	private static readonly Dictionary<string, string> _Values = new Dictionary<string, string>();

	public static void initialize() { Console.WriteLine("sdk: AdtechStudio initialize"); }
	public static void setObject(string key, string value) { _Values[key] = value; }

	public static void launchIfNeeded()
	{
		Console.WriteLine("sdk: AdtechStudio launch " + string.Join(" ", _Values.Select(v => v.Key + "=" + v.Value)));
	}
}

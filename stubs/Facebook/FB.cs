// Stand-in for the Facebook SDK: the app request that the share buttons send is recorded here; nothing is sent.
using System.Collections.Generic;

public static class FB
{
	public static readonly List<string> AppRequests = new List<string> ();

	public static void AppRequest (string message, string title = "")
	{
		AppRequests.Add (message);
	}
}

// Stand-in for the social SDK (FB, FBResult, Facebook.HttpMethod, Util).
using System.Collections.Generic;

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }
}

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text;
	public string Error;
}

public static class FB
{
	public static bool IsLoggedIn;
	public static string UserId;
	public static void Init(System.Action onInitComplete, System.Action<bool> onHideUnity) { }
	public static void Login(string scope, FacebookDelegate callback) { }
	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
		string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback) { }
	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback) { }
}

public static class Util
{
	public static void Log(string message) { }
	public static void LogError(string message) { }
	public static Dictionary<string, string> DeserializeJSONProfile(string response) { return null; }
}

// Stand-in for the social SDK (FB, FBResult, Facebook.HttpMethod, Util): a plain stand-in of the
// sign-in and sharing service. Init calls back, Login signs in the local user, Feed prints what
// would be posted and fetches nothing, API answers a JSON object about the signed-in user.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook
{
	public enum HttpMethod { GET }
}

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text;
	public string Error;
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity)
	{
		onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		IsLoggedIn = true;
		UserId = Environment.UserName;
		callback(new FBResult { Text = JsonConvert.SerializeObject(new { user_id = UserId, granted_scopes = scope }) });
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
		string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		Console.WriteLine("Feed: link " + link + ", name " + linkName + ", caption " + linkCaption + ", description " + linkDescription + ", picture " + picture);
		if (callback != null) callback(new FBResult { Text = "{}" });
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback)
	{
		callback(new FBResult { Text = JsonConvert.SerializeObject(new { id = UserId, name = UserId, query }) });
	}
}

public static class Util
{
	public static void Log(string message) { Console.WriteLine(message); }
	public static void LogError(string message) { Console.Error.WriteLine(message); }

	/// <summary>The JSON object's fields, each as text.</summary>
	public static Dictionary<string, string> DeserializeJSONProfile(string response)
	{
		return JObject.Parse(response).Properties().ToDictionary(p => p.Name, p => p.Value.ToString());
	}
}

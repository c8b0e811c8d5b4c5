/*
 * Runs Home's share button against a local HTTP proxy. Share points WebRequest.DefaultWebProxy at
 * the given port for the tap only and then restores it. The online test answers a single request
 * with 200 and reads the console output for the sign-in and feed lines. The offline test gives a
 * port with nothing listening.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>The share button, with the connection check's proxy pointed at this machine.</summary>
public class ShareTests : GameTest
{
	[Fact]
	public void OnlineShareSignsInPostsTheFeedAndReadsTheProfile()
	{
		TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
		proxy.Start();
		Task.Run(() =>
		{
			using (TcpClient client = proxy.AcceptTcpClient())
			using (NetworkStream stream = client.GetStream())
			{
				StreamReader reader = new StreamReader(stream);
				// The proxy reads request headers up to the blank line that ends them, then
				// answers with a two-byte body and closes.
				while (reader.ReadLine() != "") { }
				byte[] response = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
				stream.Write(response, 0, response.Length);
			}
		});
		StringWriter output = new StringWriter();
		TextWriter stdout = System.Console.Out;
		// stdout is restored in finally, so a failing tap does not leave later tests writing into
		// this buffer.
		System.Console.SetOut(output);
		try
		{
			Share(((IPEndPoint)proxy.LocalEndpoint).Port);
		}
		finally
		{
			System.Console.SetOut(stdout);
			proxy.Stop();
		}
		Assert.Contains("Logged in. ID: " + FB.UserId, output.ToString());
		Assert.Contains("Feed: link https://play.google.com/store", output.ToString());
		Dictionary<string, string> profile = (Dictionary<string, string>)typeof(TouchPlay).GetField("profile", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Assert.Equal(FB.UserId, profile["id"]);
		Assert.False(Active("dialogConnection"));
	}

	[Fact]
	public void OfflineShareShowsTheDialogForTwoSecondsThenFreesTheButtons()
	{
		// Starting and stopping a listener yields a local port with nothing on it, so the proxy
		// connection fails. While the resulting dialog shows, the help tap is ignored until it
		// closes 2 s later.
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		int port = ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		Share(port);
		Assert.True(Active("dialogConnection"));
		Host.Tap("help");
		Host.Wait(2);
		Assert.Equal("Home", Engine.SceneName);
		Assert.False(Active("dialogConnection"));
		Host.Tap("help");
		Host.Wait(0.5);
		Assert.Equal("Help", Engine.SceneName);
	}

	static void Share(int proxyPort)
	{
		IWebProxy before = WebRequest.DefaultWebProxy;
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + proxyPort);
		try
		{
			Host.Start("Home");
			Host.Tap("btnShareFacebook");
		}
		finally
		{
			WebRequest.DefaultWebProxy = before;
		}
	}
}

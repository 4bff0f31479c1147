using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the player on a fresh scene, with the backend stand-in behind the proxy setting.</summary>
public abstract class PlayerTest
{
	protected const string Grid = "FavoritWindow/FavoriteVerticalScrollView/Panel/Grid";
	protected readonly string Data = Directory.CreateTempSubdirectory().FullName;

	static PlayerTest()
	{
		WebApplication app = Server.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default", "None" });
		app.Start();
		HttpClient.DefaultProxy = new WebProxy(app.Urls.First()) { BypassProxyOnLocal = true };
	}

	protected PlayerTest()
	{
		Environment.SetEnvironmentVariable("PLAYER_DATA", Data);
		Environment.SetEnvironmentVariable("WEBCAM_IMAGE", null);
		Program.Start();
	}

	protected static string Run(params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			foreach (string line in lines) Program.Run(line);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static GameObject Named(string path) => Program.Named(path);
	protected static T Get<T>(string path) where T : class => Named(path).GetComponent<T>();
	protected static string Service(string query) => new HttpClient().GetStringAsync("http://service.example/wshim.php?" + query).Result;

	/// <summary>A new account on the server, with these favourites, logged in through the login window.</summary>
	protected static string LogIn(params string[] favorites)
	{
		string user = Guid.NewGuid().ToString("N") + "+ar@mail.com";
		Service("op=mreg&fb_id=" + Uri.EscapeDataString(user) + "&pswd=" + Uri.EscapeDataString(Password));
		foreach (string asset in favorites) Service("op=mfa&fb_id=" + Uri.EscapeDataString(user) + "&info_url=" + ModelUrl(asset));
		Run("type LoginWindow/Account " + user, "type LoginWindow/Password " + Password, "send ButtonFunction Login", "frames 30");
		return user;
	}

	/// <summary>A password that the query string would cut or change if it were not escaped.</summary>
	protected const string Password = "pass&word+1#";

	protected static string Favorites(string user) => Service("op=mfl&fb_id=" + Uri.EscapeDataString(user));

	protected static string ModelUrl(string asset) => "http://models.example//3d/models3d/" + asset + ".zip";

	/// <summary>Opens the catalog and loads that model through its item and the model window's Load button.</summary>
	protected static void LoadModel(string asset) => Run("send ButtonFunction Menu_Btn", "frames 30",
		"send ScrollView/Content/" + asset + " ModelWindow", "send ButtonFunction LoadModel Load", "frames 30");

	/// <summary>Fingers at the positions that at(step) gives, a frame each, then released.</summary>
	protected static void Gesture(int steps, Func<int, string> at)
	{
		for (int step = 0; step <= steps; step++) Run("touch " + at(step), "frames 1");
		Run("touch", "frames 2");
	}
}

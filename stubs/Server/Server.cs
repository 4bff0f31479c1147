// Stand-in for the app's servers: the service (service.example/wshim.php: accounts, model list, favourites), the
// bulletin server (bulletin.example) and the model server (models.example). Accounts and favourites live in memory;
// models and bulletins come from data/. Requests arrive through the http_proxy setting, so the host tells them apart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

public record Model(string AssetName, int version, string url, string title, string content, string photo, string tag, string[] children);

public static class Server
{
	public static void Main(string[] args) => Build(args).Run();

	public static WebApplication Build(string[] args)
	{
		WebApplication app = WebApplication.CreateBuilder(args).Build();
		string data = Path.Combine(AppContext.BaseDirectory, "data");
		Model[] models = JsonSerializer.Deserialize<Model[]>(File.ReadAllText(Path.Combine(data, "models.json")));
		string[] bulletins = JsonSerializer.Deserialize<string[]>(File.ReadAllText(Path.Combine(data, "bulletins.json")));
		byte[] blank = File.ReadAllBytes(Path.Combine(data, "blank.png"));
		Dictionary<string, string> accounts = new Dictionary<string, string>();
		Dictionary<string, List<string>> favorites = new Dictionary<string, List<string>>();
		app.Run(context =>
		{
			HttpRequest request = context.Request;
			string path = request.Path.Value ?? "";
			string Query(string key) => request.Query[key].ToString();
			if (path.EndsWith(".jpg") || path.EndsWith(".png"))
				return context.Response.Body.WriteAsync(blank).AsTask();
			if (path.EndsWith(".unity3d"))
			{
				Model model = models.FirstOrDefault(m => m.AssetName == Path.GetFileNameWithoutExtension(path));
				return model == null ? NotFound(context) : context.Response.WriteAsync(string.Join(" ", new[] { model.AssetName, model.tag }.Concat(model.children)));
			}
			if (path.TrimEnd('/') != "/wshim.php") return NotFound(context);
			if (request.Host.Host == "bulletin.example")
				return int.TryParse(Query("info_id"), out int id) && id >= 1 && id <= bulletins.Length
					? Json(context, new[] { new { info_url = bulletins[id - 1] } }) : NotFound(context);
			string user = Query("fb_id");
			lock (accounts)
			{
				List<string> mine = favorites.TryGetValue(user, out List<string> list) ? list : favorites[user] = new List<string>();
				switch (Query("op"))
				{
					case "mreg":
						return context.Response.WriteAsync(accounts.TryAdd(user, Query("pswd")) ? "check_email" : "reg_fail");
					case "mlogin":
						return context.Response.WriteAsync(accounts.TryGetValue(user, out string password) && password == Query("pswd") ? "login_success" : "login_fail");
					case "mlist":
						return Json(context, models);
					case "mfa":
						if (!mine.Contains(Query("info_url"))) mine.Add(Query("info_url"));
						return context.Response.WriteAsync("ok");
					case "mfd":
						mine.Remove(Query("info_url"));
						return context.Response.WriteAsync("ok");
					case "mfl":
						return Json(context, models.Where(m => mine.Contains(m.url)));
				}
			}
			return NotFound(context);
		});
		return app;
	}

	static Task Json(HttpContext context, object value) => context.Response.WriteAsync(JsonSerializer.Serialize(value));

	static Task NotFound(HttpContext context)
	{
		context.Response.StatusCode = 404;
		return Task.CompletedTask;
	}
}

// Stand-ins for the UI toolkits and plug-ins the scripts use: Unity's UnityEngine.UI, NGUI (global types),
// MiniJSON (hands the parsing to System.Text.Json) and the WebView plug-in's callback interface.
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class InputField : Component
	{
		public string value = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class RawImage : Component
	{
		public Texture texture;
	}
}

public class UISprite : Component
{
	public string spriteName;
}

public class UILabel : Component
{
	public string text;
}

public class UITexture : Component
{
	public Texture mainTexture;
}

public class UICamera : Component
{
	public static RaycastHit lastHit;
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick() => (target ?? gameObject).SendMessage(functionName, gameObject);
}

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			try
			{
				using JsonDocument document = JsonDocument.Parse(json);
				return Convert(document.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Convert(JsonElement element) => element.ValueKind switch
		{
			JsonValueKind.Array => element.EnumerateArray().Select(Convert).ToList(),
			JsonValueKind.Object => element.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value)),
			JsonValueKind.String => element.GetString(),
			JsonValueKind.Number => element.TryGetInt64(out long l) ? (object)l : element.GetDouble(),
			JsonValueKind.True => true,
			JsonValueKind.False => false,
			_ => null,
		};
	}
}

namespace Kogarasi.WebView
{
	public interface IWebViewCallback
	{
		void onLoadStart(string url);
		void onLoadFinish(string url);
		void onLoadFail(string url);
	}
}

// The start: builds the scene, runs its first frame and then reads the player's commands, a line each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Start runs once; after it, each input line is one command, and an exception from a command
	/// is printed so the loop goes on to the next line.
	/// </summary>
	public static void Main()
	{
		Start();
		// Application.quit is checked before reading, so a command that calls Application.Quit
		// ends the loop without waiting for more input.
		for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception: " + e.Message);
			}
		}
	}

	public static void Start()
	{
		Engine.Reset();
		Scene.Build();
		Engine.Frame();
	}

	/// <summary>A name or a path a/b/c, inactive objects included; a path starts at the scene's root objects first.</summary>
	public static GameObject Named(string path)
	{
		string[] names = path.Split('/');
		// OrderBy on the bool puts root objects (false) ahead of children and keeps the rest in
		// order, so a root with the first name wins over a child of the same name.
		GameObject found = GameObject.all.OrderBy(g => g.transform.parent != null).FirstOrDefault(g => g.name == names[0]);
		// Each later name must be a direct child; a missing one leaves null, and the command that
		// uses it then ends in an exception.
		foreach (string name in names.Skip(1)) found = found?.transform.Find(name)?.gameObject;
		return found;
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Joining with single spaces collapses runs of spaces: 'type Account a  b' gives 'a b'.
		string rest = string.Join(" ", words.Skip(2));
		switch (words[0])
		{
			case "send":
				string arg = string.Join(" ", words.Skip(3));
				// With fewer than four words the message goes with null; otherwise the words after
				// the method name are tried as an object path, then as a bool, then passed as
				// text: 'send ADManerger Visible false' finds no object named false and sends
				// false.
				object value = words.Length < 4 ? null : (object)Named(arg) ?? (bool.TryParse(arg, out bool flag) ? flag : arg);
				Named(words[1]).SendMessage(words[2], value);
				break;
			case "click":
				// lastHit is set before OnClick so a receiver that reads it sees this object's
				// collider.
				UICamera.lastHit = new RaycastHit { collider = Named(words[1]).GetComponent<Collider>() };
				Named(words[1]).SendMessage("OnClick");
				break;
			case "type":
				Named(words[1]).GetComponent<InputField>().value = rest;
				break;
			case "touch":
				float[] numbers = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
				// Numbers pair as x,y, and an odd last number is dropped by the halving: 'touch 1
				// 2 3' gives one touch at (1,2).
				Input.SetTouches(Enumerable.Range(0, numbers.Length / 2).Select(i => new Vector2(numbers[2 * i], numbers[2 * i + 1])).ToArray());
				break;
			case "frames":
				for (int i = 0; i < int.Parse(words[1]); i++) Engine.Frame();
				break;
			case "show":
				Show(Named(words[1]), "");
				break;
			case "webview":
				WebViewCallbackTest callback = new WebViewCallbackTest();
				callback.onLoadStart(words[1]);
				WWW page = new WWW(words[1]);
				page.task.Wait();
				if (page.error == null) callback.onLoadFinish(words[1]);
				else callback.onLoadFail(words[1]);
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	/// <summary>
	/// Prints the object, then each child in order two spaces deeper, inactive ones included.
	/// </summary>
	static void Show(GameObject shown, string indent)
	{
		Transform transform = shown.transform;
		string line = indent + shown.name + (shown.activeSelf ? " active" : " inactive") + " position=" + transform.localPosition
			+ " scale=" + transform.localScale + " angles=" + transform.eulerAngles;
		if (shown.GetComponent<Text>() is Text text) line += " text=" + text.text;
		if (shown.GetComponent<UILabel>() is UILabel label) line += " label=" + label.text;
		if (shown.GetComponent<InputField>() is InputField field) line += " value=" + field.value;
		if (shown.GetComponent<UISprite>() is UISprite sprite) line += " sprite=" + sprite.spriteName;
		if (shown.GetComponent<Image>() is Image image) line += " image=" + image.sprite?.name;
		Texture texture = shown.GetComponent<UITexture>()?.mainTexture ?? shown.GetComponent<RawImage>()?.texture ?? shown.renderer?.material.mainTexture;
		if (texture != null) line += " texture=" + texture.width + "x" + texture.height;
		if (shown.GetComponent<ItemInfo>() is ItemInfo info) line += $" info={info.AssetName},{info.version},{info.url}";
		if (shown.GetComponent<Camera>() is Camera camera) line += FormattableString.Invariant($" rect=({camera.rect.x}, {camera.rect.y}, {camera.rect.width}, {camera.rect.height}) size={camera.orthographicSize}");
		Console.WriteLine(line);
		for (int i = 0; i < transform.childCount; i++) Show(transform.GetChild(i).gameObject, indent + "  ");
	}
}

using UnityEngine;

/// <summary>
/// What a model item carries: its bundle url, asset name, description and version.
/// </summary>
public class ItemInfo : MonoBehaviour {
	public string url;
	public string AssetName;
	public string content;
	public int version;
}

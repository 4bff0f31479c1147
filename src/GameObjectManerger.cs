using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The loaded models and, at the same index, the url each was loaded from.
/// </summary>
public class GameObjectManerger : MonoBehaviour {
	public List<GameObject> ObjectList = new List<GameObject>();
	public List<string> ObjectUrlList = new List<string>();

	void Add(GameObject obj) {
		ObjectList.Add(obj);
	}

	void AddOBJUrl(string url) {
		ObjectUrlList.Add(url);
	}
}

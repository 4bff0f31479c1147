/*
 * Downloads the model list and the user's favourites as JSON from the service and turns each entry
 * into an active copy of a template through Fill, which also starts a separate download for each
 * entry's photo. LoadFavorite first destroys the old favourite copies and clears FavoritManager's
 * lists, then refills them with the new copies and their IconFront children. The user id comes
 * from the PlayerPrefs key ID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Fetches the model list and the user's favourites from the service and fills their scroll views
/// with copies of the item templates.
/// </summary>
public class JsonLoader : MonoBehaviour {
	public List<object> ModelList = new List<object>();
	//模型列表的項目樣板與放置的位置
	public GameObject Item;
	public GameObject ItemParent;
	//我的最愛的項目樣板
	public GameObject FavoriteItem;
	public GameObject SeriesItem;

	private string ServiceUrl = "http://service.example/wshim.php?op=";

	IEnumerator LoadTextFromUrl() {
		WWW www = new WWW(ServiceUrl + "mlist");
		yield return www;
		// The response must be a JSON array of objects; all of ModelList is then passed to Fill.
		ModelList.AddRange(MiniJSON.Json.Deserialize(www.text) as List<object>);
		Fill(ModelList, Item, ItemParent.transform);
	}

	//加入我的最愛
	IEnumerator AddFavorite(string url) {
		WWW www = new WWW(ServiceUrl + "mfa&fb_id=" + WWW.EscapeURL(PlayerPrefs.GetString("ID")) + "&info_url=" + WWW.EscapeURL(url));
		yield return www;
	}

	//讀取我的最愛並換掉舊的項目
	IEnumerator LoadFavorite() {
		WWW www = new WWW(ServiceUrl + "mfl&fb_id=" + WWW.EscapeURL(PlayerPrefs.GetString("ID")));
		yield return www;
		List<object> favorites = MiniJSON.Json.Deserialize(www.text) as List<object>;
		GameObject favoriteList = SeriesItem.GetComponent<SeriesItemManeger>().SeriesList[0];
		// Favourite copies go under the first grandchild of the favourites list.
		Transform content = favoriteList.transform.GetChild(0).GetChild(0);
		for (int i = 0; i < content.childCount; i++) {
			Destroy(content.GetChild(i).gameObject);
		}
		FavoritManager manager = favoriteList.GetComponent<FavoritManager>();
		manager.UsedItem.Clear();
		manager.IconFrontList.Clear();
		manager.DeleteIconFrontList.Clear();
		foreach (GameObject item in Fill(favorites, FavoriteItem, content)) {
			manager.UsedItem.Add(item);
			manager.IconFrontList.Add(item.transform.Find("IconFront").gameObject);
		}
	}

	List<GameObject> Fill(List<object> models, GameObject template, Transform parent) {
		List<GameObject> items = new List<GameObject>();
		// Each entry must hold AssetName, url, content, version, title and photo; the copy takes
		// AssetName as its object name.
		foreach (Dictionary<string, object> model in models) {
			GameObject item = Instantiate(template) as GameObject;
			item.name = model["AssetName"].ToString();
			item.transform.parent = parent;
			ItemInfo info = item.GetComponent<ItemInfo>();
			info.AssetName = item.name;
			info.url = model["url"].ToString();
			info.content = model["content"].ToString();
			// Convert accepts whatever numeric type the parser produced for version.
			info.version = System.Convert.ToInt32(model["version"]);
			item.transform.Find("Title").GetComponent<UILabel>().text = model["title"].ToString();
			item.SetActive(true);
			// Fill returns before the photos arrive; each photo sets its texture when its own
			// download ends.
			StartCoroutine(LoadPhoto(item.transform.Find("Photo").GetComponent<UITexture>(), model["photo"].ToString()));
			items.Add(item);
		}
		return items;
	}

	IEnumerator LoadPhoto(UITexture photo, string url) {
		WWW www = new WWW(url);
		yield return www;
		photo.mainTexture = www.texture;
	}
}

/*
 * Keeps the favourite item copies that JsonLoader.LoadFavorite fills in, and puts them into delete
 * mode by rerouting their click message. ReLoadAll sends a removal request for each item named
 * nullItem, one after another, then asks JsonLoader to reload the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps the favourite items and their icons, and the items chosen in delete mode.
/// </summary>
public class FavoritManager : MonoBehaviour {
	public GameObject DeleteMode;
	public List<GameObject> IconFrontList = new List<GameObject>();
	public List<GameObject> DeleteIconFrontList = new List<GameObject>();
	public List<GameObject> UsedItem = new List<GameObject>();
	public List<GameObject> DeleteList = new List<GameObject>();

	void AddDeleteIconList(GameObject icon) {
		DeleteIconFrontList.Add(icon);
	}

	void AddDeleteObj(GameObject obj) {
		DeleteList.Add(obj);
	}

	void RemoveDeleteObj(GameObject obj) {
		DeleteList.Remove(obj);
	}

	//刪除被標為 nullItem 的項目,再重新讀取我的最愛
	IEnumerator ReLoadAll() {
		// FindAll gives a separate list, and each request finishes before the next starts.
		foreach (GameObject item in UsedItem.FindAll(used => used.name == "nullItem")) {
			WWW www = new WWW("http://service.example/wshim.php?op=mfd&fb_id=" + WWW.EscapeURL(PlayerPrefs.GetString("ID")) + "&info_url=" + WWW.EscapeURL(item.GetComponent<ItemInfo>().url));
			yield return www;
		}
		GameObject.Find("JsonLoader").SendMessage("LoadFavorite");
	}

	//進入刪除模式,點選項目會選擇要刪除的項目
	void DeleteFavoriteMode() {
		for (int i = 0; i < UsedItem.Count; i++) {
			UsedItem[i].GetComponent<UIButtonMessage>().functionName = "ChooseDelteItem";
		}
		// CancelDeleteMode must be a sibling under the same parent.
		transform.parent.Find("CancelDeleteMode").gameObject.SetActive(true);
		DeleteMode.SetActive(false);
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the windows and groups that ButtonFuntion and CachingLoad reach through "WindowManerger".
/// </summary>
public class WindowManarger : MonoBehaviour {
	public GameObject MoreWindow;
	public GameObject FavoritWindow;
	public GameObject SignCompleteWindow;
	public GameObject FavoritManager;
	public GameObject ModelListBackGround;
	public GameObject ModelWindow;
	public GameObject ModelSeriesBanner;
	public GameObject AlbumImageControl;
	public GameObject AlbumImageCheck;
	public GameObject AlbumImage;
	public GameObject webCamTexture;
	public GameObject SignWindow;
	public GameObject FavoriteMessage;
	public GameObject TopMidText;
	//教學頁的文字,第 N 頁用 tutorialWord[N]
	public List<GameObject> tutorialWord;
}

// The scene, as the engine's editor would have saved it: every object the scripts find by name or that a public
// field names, with its scripts and wired fields. Templates are inactive objects.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// Sets the tag first and the parent before the active flag; with no parent the object is a
	/// root, which Program.Named searches first.
	/// </summary>
	static GameObject New(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject gameObject = new GameObject(name) { tag = tag };
		gameObject.transform.parent = parent?.transform;
		gameObject.SetActive(active);
		return gameObject;
	}

	/// <summary>
	/// Returns the added component, not the object; use .gameObject to wire the object itself.
	/// </summary>
	static T With<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
		New(name, parent, active).AddComponent<T>();

	static Image Button(string sprite, GameObject parent, string tag = "Untagged")
	{
		Image image = New(sprite, parent, true, tag).AddComponent<Image>();
		image.sprite = new Sprite { name = sprite };
		return image;
	}

	/// <summary>
	/// Templates stay inactive roots; JsonLoader.Fill copies them, activates the copies and looks
	/// up the Title and Photo children and the ItemInfo added here, so those names must not change.
	/// </summary>
	static GameObject Template(string name, CachingLoad loader, string tag = "Untagged")
	{
		GameObject item = New(name, null, false, tag);
		item.AddComponent<ItemInfo>();
		item.AddComponent<ButtonFuntion>().ModelLoader = loader.gameObject;
		// Each copy's button sends GetMore, and its ButtonFuntion already points at the shared
		// ModelLoader.
		item.AddComponent<UIButtonMessage>().functionName = "GetMore";
		item.AddComponent<Collider>();
		With<UILabel>("Title", item);
		With<UITexture>("Photo", item);
		return item;
	}

	public static void Build()
	{
		// The MainCamera tag is what Camera.main looks for.
		New("Main Camera", null, true, "MainCamera").AddComponent<Camera>();
		GameObject viewport = New("ViewportCamera");
		viewport.AddComponent<Camera>();
		UIViewport viewportCamera = viewport.AddComponent<UIViewport>();
		viewportCamera.topLeft = New("TopLeft", viewport).transform;
		viewportCamera.topLeft.localPosition = new Vector3(0, 720, 0);
		viewportCamera.bottomRight = New("BottomRight", viewport).transform;
		viewportCamera.bottomRight.localPosition = new Vector3(640, 360, 0);

		// These object names are spelled as the scripts look them up with GameObject.Find:
		// WindowManerger, JsonLoader, UserControl and GameObjectManerger.
		WindowManarger windows = With<WindowManarger>("WindowManerger");
		ButtonFuntion buttons = With<ButtonFuntion>("ButtonFunction");
		CachingLoad loader = With<CachingLoad>("ModelLoader");
		UserControl userControl = With<UserControl>("UserControl");
		JsonLoader json = With<JsonLoader>("JsonLoader");
		SeriesItemManeger series = With<SeriesItemManeger>("SeriesItem");
		With<GameObjectManerger>("GameObjectManerger");
		New("MovieTexture").AddComponent<Renderer>();
		With<Bulletin>("Bulletin").gameObject.AddComponent<RawImage>();
		// The message starts hidden; CheckNetWork.Check activates it only when there is no
		// network.
		With<CheckNetWork>("CheckNetWork").Message = New("NetWorkMessage", null, false);
		With<OpenAlubm>("OpenAlubm");
		With<TakeShot>("TakeShot").gameObject.AddComponent<Text>();
		With<ADManerger>("ADManerger").Banner = New("Banner");

		GameObject progress = New("ProgressWindow", null, false);
		With<Text>("Text", progress).text = "0";
		With<Text>("Message", progress);
		With<LogoAutoRotate>("Logo", progress);
		// Loader and buttons share one progress window, whose Text child starts at 0.
		loader.ProgressWindow = buttons.ProgressWindow = progress;
		buttons.ModelLoader = loader.gameObject;
		buttons.JsonLoader = json.gameObject;
		// JsonLoader.LoadFavorite reaches the favourites list through this object's
		// SeriesItemManeger.
		buttons.SeriesItem = json.SeriesItem = series.gameObject;

		TutorialManager tutorial = With<TutorialManager>("TutorialManager");
		tutorial.Qrcode = New("Qrcode", null, false);
		tutorial.Code = New("Code");
		tutorial.Code.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 600);
		tutorial.TutorialCanvas = New("TutorialCanvas");
		tutorial.TouchPhaseTutorial = New("TouchPhaseTutorial");
		// The three phase objects start hidden and carry the phase names that UserControl reports
		// to the tutorial.
		foreach (string phase in new[] { "Rotate", "Move", "Scale" }) New(phase, tutorial.TouchPhaseTutorial, false);
		tutorial.ModelLoader = loader.gameObject;
		// Tutorial and user control point at each other; UserControl calls Tutorial.CountPhase
		// only while in TutorialMode.
		tutorial.UserContorl = userControl;
		userControl.Tutorial = tutorial;

		GameObject pages = New("tutorial");
		for (int page = 1; page <= 8; page++) New(page.ToString(), pages);
		GameObject next = New("NextButton", pages);
		next.AddComponent<ButtonFuntion>();
		With<UISprite>("Texture", next).spriteName = "1";
		GameObject words = New("TutorialWord");
		// Ten word objects named 0 to 9, so tutorialWord[N] is the one named N; only 1 starts
		// active.
		windows.tutorialWord = Enumerable.Range(0, 10).Select(page => New(page.ToString(), words, page == 1)).ToList();

		buttons.MainGroup = New("MainGroup");
		buttons.MainButton = New("MainButton", buttons.MainGroup);
		Button("ShotButton", buttons.MainButton);
		Button("QrCodeSmallButton", buttons.MainButton, "MainButton");
		Button("CountShotSmallButton", buttons.MainButton);
		buttons.MainIcon = New("MainIcon", buttons.MainGroup);
		buttons.ModelGroup = New("ModelGroup", null, false);
		// Series1 is the selected series at start, hidden inside the hidden model group.
		series.Selected = New("Series1", buttons.ModelGroup, false);
		buttons.BackGround = New("BackGround", null, false);
		buttons.BottomBannerBackGround = New("BottomBannerBackGround", null, false);
		buttons.ModelSeriesBanner = windows.ModelSeriesBanner = New("ModelSeriesBanner");
		windows.ModelListBackGround = New("ModelListBackGround", null, false);
		windows.TopMidText = With<Text>("TopMidText").gameObject;

		buttons.LoginWindow = New("LoginWindow", null, false);
		// LoginLabel keeps the order Account, Password, and SignLabel below the order Email,
		// Password, PasswordAgain.
		buttons.LoginLabel = new List<InputField> { With<InputField>("Account", buttons.LoginWindow), With<InputField>("Password", buttons.LoginWindow) };
		buttons.TargetLabel = With<Text>("LoginMessage", buttons.LoginWindow);
		buttons.SignWindow = windows.SignWindow = New("SignWindow", null, false);
		buttons.SignLabel = new[] { "Email", "Password", "PasswordAgain" }.Select(field => With<InputField>(field, buttons.SignWindow)).ToList();
		buttons.Message = With<Text>("SignMessage", buttons.SignWindow);
		windows.SignCompleteWindow = New("SignCompleteWindow", null, false);
		buttons.MessageBox = New("MessageBox", null, false);
		New("Close", New("EmailMessage", buttons.MessageBox, false));
		buttons.ProfileWindow = New("ProfileWindow", null, false);
		buttons.NeedLoginMessage = New("NeedLoginMessage");
		buttons.QuitWindow = New("QuitWindow", null, false);
		buttons.DeleteFavoriteWindow = New("DeleteFavoriteWindow", null, false);

		buttons.ScrollView = New("ScrollView", null, false);
		// Model list copies are parented under Content inside the hidden ScrollView.
		json.ItemParent = New("Content", buttons.ScrollView);
		json.Item = Template("ModelItem", loader);
		GameObject more = windows.MoreWindow = New("MoreWindow");
		more.transform.localPosition = new Vector3(0, -850, 0);
		With<UILabel>("content", more);
		With<UITexture>("Photo", more);
		With<UILabel>("title", more);
		With<ItemInfo>("Show", more);
		windows.ModelWindow = New("ModelWindow", null, false);
		windows.ModelWindow.AddComponent<ItemInfo>();
		New("Load", windows.ModelWindow);

		windows.FavoritWindow = New("FavoritWindow", null, false);
		FavoritManager favorites = With<FavoritManager>("FavoriteVerticalScrollView", windows.FavoritWindow);
		// Panel must stay the first child of the scroll view and Grid the first child of Panel:
		// LoadFavorite takes GetChild(0).GetChild(0) as the place for favourite items.
		New("Grid", New("Panel", favorites.gameObject));
		// CancelDeleteMode sits beside the scroll view under FavoritWindow, where FavoritManager
		// finds it through its parent, and stays hidden until delete mode starts.
		With<ButtonFuntion>("CancelDeleteMode", windows.FavoritWindow, false);
		favorites.DeleteMode = New("DeleteMode", windows.FavoritWindow);
		windows.FavoritManager = favorites.gameObject;
		series.SeriesListPage = new List<int> { 0 };
		// SeriesList[0] is the favourites list, with page 0.
		series.SeriesList = new List<GameObject> { favorites.gameObject };
		windows.FavoriteMessage = New("FavoriteMessage");
		json.FavoriteItem = Template("FavoriteItem", loader, "FavoriteItem");
		// Every favourite copy needs an IconFront child, since LoadFavorite looks it up for each
		// item.
		New("IconFront", json.FavoriteItem);
		New("DeletingIconFront", json.FavoriteItem);
		With<ButtonFuntion>("Delete", json.FavoriteItem);

		AlbumImageControl album = With<AlbumImageControl>("AlbumImageControl");
		// Album control starts off; OpenAlubm turns it on after placing a picture.
		album.CanControl = false;
		album.AlbumImage = windows.AlbumImage = New("AlbumImage", null, false);
		// The renderer gives OpenAlubm a material to put the picture on.
		windows.AlbumImage.AddComponent<Renderer>();
		windows.AlbumImageControl = album.gameObject;
		windows.AlbumImageCheck = New("AlbumImageCheck", null, false);
		windows.webCamTexture = New("WebCamTexture");
		windows.webCamTexture.AddComponent<Renderer>();
		// The camera object needs both a Renderer, for CamTexture1.RenderStart, and CamTexture1,
		// whose ActionCam QrCodeScan reads.
		windows.webCamTexture.AddComponent<CamTexture1>();
		GameObject cube = New("Cube");
		cube.AddComponent<NewBehaviourScript>();
		// The scanner hands decoded model urls to the shared ModelLoader.
		cube.AddComponent<QrCodeScan>().ModelLoader = loader.gameObject;
		With<BillBoard>("BillBoard", cube);
	}
}

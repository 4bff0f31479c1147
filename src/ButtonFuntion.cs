/*
 * Handles the app's UI button clicks by toggling windows and forwarding work to other scene
 * objects. Most windows come from the WindowManarger found in Start, so Start must run before any
 * handler that uses windowManerger or MoreWindow. Work is passed on through SendMessage, which
 * runs the target method synchronously: model downloads go to CachingLoad, favorites to
 * JsonLoader, and QR scanning, screenshots and the webcam to their own objects. Login state lives
 * in the PlayerPrefs key "ID", where the literal string "null" means logged out, and many handlers
 * branch on it. Login, registration and favorite deletion run as coroutines that send a WWW GET
 * and react to the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System;


/// <summary>
/// The component sits both on a central object named ButtonFunction and on individual items, such
/// as those tagged FavoriteItem. Per-item copies reach the central copy's DeleteFavoriteWindow and
/// DeleteTarget through GameObject.Find.
/// </summary>
public class ButtonFuntion : MonoBehaviour {
	public GameObject ScrollView;
	private string Assetname;
	private string GetABPath;
	private GameObject MoreWindow;
	public GUIText debug;
	private WWW wwwdata;  

    
    public static string MoreTargetName;
    private GameObject FavoritWindow;
    

    /// <summary>
    /// Set only in Start, and only on FavoriteItem-tagged objects. ChooseDelteItem depends on it
    /// being set.
    /// </summary>
    private GameObject DeletingIconFront;
    
	/// <summary>
	/// Assigned lazily in ChooseDelteItem the first time an item is selected for deletion.
	/// </summary>
	private GameObject IconFront;



    /////GuessYouLikeItem
    private GameObject ImageStyleChoose;


    private GameObject AlbumImage;


    //註冊
    private GameObject SignCompleteWindow;
    

    //抓取WindowManerger中的物件
     private WindowManarger windowManerger;
    
    /////ModelLoader
    public GameObject ModelLoader;

    public GameObject ProgressWindow;

     /////JsonLoader
    public GameObject JsonLoader;

	public GameObject DeleteFavoriteWindow;
	
	/// <summary>
	/// Written by DeleteFavoriteCheck on the central instance, then consumed by DeleteFavorite.
	/// </summary>
	public GameObject DeleteTarget;
	

    //////QuitWindow
    public GameObject QuitWindow;
    //Sign
    public List<UnityEngine.UI.InputField> SignLabel;
    /// <summary>
    /// Status text for Sign: white on success, red with a reason on a failed check.
    /// </summary>
    public UnityEngine.UI.Text Message;
    public GameObject MessageBox;

    //Login
    public List<UnityEngine.UI.InputField> LoginLabel;
    public GameObject NeedLoginMessage;

    /// <summary>
    /// Feedback label for Login and the login response in LoginSign.
    /// </summary>
    public UnityEngine.UI.Text TargetLabel;
    ////BottomItem
    public GameObject TopButton;
    //主要按鈕
    public GameObject MainButton;
    //模型系列名稱
    public GameObject ModelSeriesBanner;
    //模型Top按鈕
    public GameObject ModelTopButton;
    /////TopTenSereisItem
    //熱門的scrollview
    public GameObject TopTenScrollView;

    //底部彈出黑色區塊
    public GameObject BottomBannerBackGround;
    //backgorund
    public GameObject BackGround;

    public GameObject LoginWindow;
    public GameObject SignWindow;

    public GameObject MainGroup;
    public GameObject ModelGroup;
    public GameObject MainIcon;

    public GameObject SeriesItem;
    
    public GameObject ProfileWindow;
    // Use this for initialization
    void Start () {
        
        // GetString returns an empty string for a missing key, so the first run stores "null".
        // Every later logged-in check compares against that literal.
        if (PlayerPrefs.GetString("ID") == string.Empty) {
            PlayerPrefs.SetString("ID", "null");
            print(PlayerPrefs.GetString("ID"));
        }

        //windowManerger制定
        windowManerger = GameObject.Find("WindowManerger").GetComponent<WindowManarger>();
        // Cached here because CloseMore, GetMore, Menu_Btn and Favorit use these windows without
        // looking them up again.
        MoreWindow = windowManerger.MoreWindow;
        FavoritWindow =windowManerger.FavoritWindow;
        SignCompleteWindow = windowManerger.SignCompleteWindow;
        

        // A favorite item registers its delete overlay with FavoritManager and starts with it
        // hidden. OutDeleteFavoriteMode and SendDeleteOBJ later toggle these overlays by list
        // index.
        if (gameObject.tag == "FavoriteItem")
        {
            DeletingIconFront = transform.Find("DeletingIconFront").gameObject;
            windowManerger.FavoritManager.SendMessage("AddDeleteIconList", DeletingIconFront);
            DeletingIconFront.SetActive(false);
        }

       

	}

    /// <summary>
    /// The sprite name of the child "Texture" holds the current page number. For example, on "3" it
    /// hides tutorial child "3" and tutorialWord[3], shows tutorialWord[4] and renames the sprite
    /// "4". On "9" it records FirstUse and hides this object. int.Parse throws if the sprite name
    /// is not numeric, and tutorialWord needs indices up to 9.
    /// </summary>
    void tutorial() {
        GameObject pageTexture = transform.Find("Texture").gameObject;
        List<GameObject> tutorialWord = GameObject.Find("WindowManerger").GetComponent<WindowManarger>().tutorialWord;
        //不是第九頁
        if (pageTexture.GetComponent<UISprite>().spriteName != "9")
        {
            int prevPage = int.Parse( pageTexture.GetComponent<UISprite>().spriteName);
            GameObject.Find("tutorial").transform.FindChild(prevPage.ToString()).gameObject.SetActive(false);
            tutorialWord[prevPage].SetActive(false);
            tutorialWord[prevPage + 1].SetActive(true);

            pageTexture.GetComponent<UISprite>().spriteName = (prevPage+1).ToString();
            
        }
        else {
            PlayerPrefs.SetString("FirstUse", "NotFirst");
            gameObject.SetActive(false);
        
        }
        
    }

    void CheckNetWork(){
        GameObject.Find("CheckNetWork").SendMessage("Check");
    }

    void ForgetPassWord() {
        Application.OpenURL("http://service.example/member_forget.html");
    }

    /// <summary>
    /// Returns from the model window to the main view, then starts the download. The
    /// GameObjectManerger receives the URL from the pressed button's parent ItemInfo. CachingLoad
    /// receives AssetName, version and url from ModelWindow's ItemInfo, which ModelWindow() filled
    /// earlier.
    /// </summary>
    public void LoadModel(GameObject Button)
    {
        windowManerger.ModelListBackGround.SetActive(true);
        ModelSeriesBanner.SetActive(true);
        windowManerger.ModelWindow.SetActive(false);
        windowManerger.ModelSeriesBanner.SetActive(true);
        
        // Selected must be non-null, and ModelGroup needs a child with that name, or FindChild
        // fails.
        string selectName = SeriesItem.GetComponent<SeriesItemManeger>().Selected.name;
        
        

        ModelGroup.transform.FindChild(selectName).gameObject.SetActive(true);

        MainGroup.SetActive(true);
        ModelGroup.SetActive(false);
        BackGround.SetActive(false);
        if (!MainButton.activeInHierarchy) {
            MainButton.SetActive(true);
        }
        if (BottomBannerBackGround.activeInHierarchy) {
            BottomBannerBackGround.SetActive(false);
        }

        
        

        string url = Button.transform.parent.GetComponent<ItemInfo>().url;

        // All three fields are set before DownloadAndCache is sent, because SendMessage runs that
        // method immediately.
        ModelLoader.GetComponent<CachingLoad>().AssetName = windowManerger.ModelWindow.GetComponent<ItemInfo>().AssetName;
        ModelLoader.GetComponent<CachingLoad>().version = windowManerger.ModelWindow.GetComponent<ItemInfo>().version;
        ModelLoader.GetComponent<CachingLoad>().url = windowManerger.ModelWindow.GetComponent<ItemInfo>().url;
        ModelLoader.SendMessage("DownloadAndCache");
        ProgressWindow.SetActive(true);
        GameObject.Find("GameObjectManerger").SendMessage("AddOBJUrl", url);
        windowManerger.ModelWindow.SetActive(false);
    }




    void CloseMore() {
       
        // Hides the More window by moving it down to y -850 instead of deactivating it. The x
        // value comes from this button's world position.
        MoreWindow.transform.localPosition = new Vector2(transform.position.x, -850f);
    }

    
	
	void GetMore(){
        //當頁面裡面已經有ScrollView的話需要交掉ScrollView
                    if (GameObject.Find("ScrollView") != null) {
						// GameObject.Find returns only active objects, so the null check just
						// skips a list that is already hidden.
						GameObject.Find("ScrollView").SetActive(false);
                        
					}

        //當頁面裡面已經有FavoritWindow的話需要交掉FavoritWindow
        if (GameObject.Find("FavoritWindow") != null)
        {
            GameObject.Find("FavoritWindow").SetActive(false);

        }
	    	
		// The item comes from NGUI's last raycast hit. It must carry ItemInfo and have children
		// named Photo and Title.
		GameObject ClickedOBJ = UICamera.lastHit.collider.gameObject;
        


		GameObject.Find("UserControl").GetComponent<UserControl>().CanControl = true;
		
		//先把要鎖定的模型名字先丟到ModelLoader裡的AssetName裡,在加上版本號碼
		ModelLoader.GetComponent<CachingLoad>().AssetName = ClickedOBJ.name;
		// AssetName and version are written now so a later download targets the item that was
		// clicked.
		ModelLoader.GetComponent<CachingLoad>().version = ClickedOBJ.GetComponent<ItemInfo>().version;
		
		GameObject moreContent = MoreWindow.transform.Find("content").gameObject;
		GameObject Photo = MoreWindow.transform.Find("Photo").gameObject;
		GameObject moreTitle = MoreWindow.transform.Find("title").gameObject;
		GameObject itemPhoto = ClickedOBJ.transform.Find("Photo").gameObject;
		GameObject itemTitle = ClickedOBJ.transform.Find("Title").gameObject;
		
		Photo.GetComponent<UITexture>().mainTexture =  itemPhoto.GetComponent<UITexture>().mainTexture;
		
		moreContent.GetComponent<UILabel>().text = ClickedOBJ.GetComponent<ItemInfo>().content;
		moreTitle.GetComponent<UILabel>().text = itemTitle.GetComponent<UILabel>().text;
        

        //讓按鈕存會讀取的ID url等訊息
        GameObject modelButton = MoreWindow.transform.Find("Show").gameObject;
        // Copies the item's URL onto the Show button inside the More window.
        modelButton.GetComponent<ItemInfo>().url = ClickedOBJ.GetComponent<ItemInfo>().url;
		
		// Moving the window to this position brings it into view.
		MoreWindow.transform.localPosition = new Vector2(-135f, 75f);

	}

    //選單功能
	void Menu_Btn(){

        //打開相簿時需要先關閉
        windowManerger.AlbumImageControl.GetComponent<AlbumImageControl>().CanControl = false;
        // Album interaction is switched off before the list opens so both do not respond at once.
        windowManerger.AlbumImageCheck.SetActive(false);

        CheckNetWork();
        if (GameObject.Find("FavoritWindow")!= null) {
            GameObject.Find("FavoritWindow").SetActive(false);
        }
		
                
        //當More視窗已經叫出來的情況打開其他視窗下的情況
        if (MoreWindow.transform.localPosition.y == 0)
        {
            // Pushes an open More window off-screen before the list toggles.
            MoreWindow.transform.localPosition = new Vector2(transform.position.x, -850f);
        }

        // Toggles the model list. UserControl is enabled while the list is hidden and disabled
        // while it is shown.
        if (ScrollView.activeInHierarchy)
        {
			ScrollView.SetActive(false);
			GameObject.Find("UserControl").GetComponent<UserControl>().CanControl = true;
           

        }
        else {
            
        
            GameObject loader = GameObject.Find("JsonLoader");
            // The JSON list is requested only while ModelList is empty, so reopening the menu
            // reuses loaded data.
            if (loader.GetComponent<JsonLoader>().ModelList.Count == 0)
            {
                loader.SendMessage("LoadTextFromUrl");
            }
            ScrollView.SetActive(true);
			GameObject.Find("UserControl").GetComponent<UserControl>().CanControl = false;
           
			
		}


		
	}
	
	
	

    //打開相簿
    public void AlbumImageCheck() {
        // Enables scene control, disables album control and swaps the album-check panel for the
        // album view.
        GameObject.Find("UserControl").GetComponent<UserControl>().CanControl = true;
        windowManerger.AlbumImageControl .GetComponent<AlbumImageControl>().CanControl = false;
        windowManerger.AlbumImage.SetActive(true);
        windowManerger.AlbumImageCheck.SetActive(false);
    }

    
    public void Album() {
        // Find returns null when no active object is named OpenAlubm, so the SendMessage call then
        // throws.
        GameObject album = GameObject.Find("OpenAlubm");
        album.SendMessage("OpenGallery");
    }

    //掃描按鈕
	void ScanQrCode(){
        
        // Checks the network and hides an open More window before asking Cube to start scanning.
        CheckNetWork();
		//當More視窗已經叫出來的情況打開其他視窗下的情況
		if (MoreWindow.transform.localPosition.y == 0)
        {
			MoreWindow.transform.localPosition = new Vector2(transform.position.x, -850f);
		}
		
		GameObject.Find("Cube").SendMessage("ScanQrCode");
        
	}
	
	//改變前後鏡頭
	public void ChangeCamera(){
        // The album views are closed first so the webcam image is visible.
        windowManerger.AlbumImageCheck.SetActive(false);
        if (windowManerger.AlbumImage.activeInHierarchy) {
            windowManerger.AlbumImage.SetActive(false);
        }
        GameObject webcam = windowManerger.webCamTexture ;
        webcam.SetActive(true) ;

        // If the camera is already playing, the front and back cameras are swapped. Otherwise
        // rendering is started.
        bool isTextureing = webcam.GetComponent<CamTexture1>().ActionCam.isPlaying;
     



        if (isTextureing)
        {
            webcam.SendMessage("ChangeBackFrontCamera");
        }
        else {
            webcam.SendMessage("RenderStart");
        }
        

    }
	

	//計算截圖數
	void CountScreenShot(){

		GameObject.Find("TakeShot").SendMessage("CountCapture");
		
		
	}
		
	//截屏按鈕
	
	void ScreenShot(){

		GameObject.Find("TakeShot").SendMessage("GetCapture");
		
	}



	void CancelAD(){
		GameObject.Find("ADManerger").SendMessage("Visible", false);
	}

	//取消/關閉下載功能
	public void CancelDownload(){

        ModelLoader.SendMessage("StopCoroutine");
		
		
	}

	//刪除已經載入的模型
	public void DeleteModel(){
		
        // ObjectList and ObjectUrlList are parallel lists, and AddFavorit depends on matching
        // indices.
        List<GameObject> dele = GameObject.Find("GameObjectManerger").GetComponent<GameObjectManerger>().ObjectList;
		List<string> deleteurl = GameObject.Find("GameObjectManerger").GetComponent<GameObjectManerger>().ObjectUrlList ;

        for (int i = 0; i < dele.Count; i++)
        {
			
			//如果是影片的話需要將他清除
			if(dele[i].tag == "MovieTexture"){
				
				
					// Clears a video: when an active MovieTexture object exists, it is hidden and
					// given the Ready material from Resources.
					GameObject obj = GameObject.Find("MovieTexture");
					
					
					if(obj != null){
						
			                obj.SetActive(false);
                            obj.renderer.material = Resources.Load("Ready") as Material; 
						
					}
				
				
			}
						
			 // Destroy takes effect at the end of the frame. The loop only drops the list's
			 // references afterwards.
			 Destroy(dele[i]);
			
		}
		 // Both lists are cleared together so the shared index between them stays aligned.
		 dele.Clear();
        deleteurl.Clear();
	
        
	}

    void CloseLoading() {
        // Find sees only active objects, so the progress window must be showing when this runs.
        GameObject.Find("ProgressWindow").SetActive(false);
    }


    void SignComplete()
    {
        windowManerger.SignCompleteWindow.SetActive(false);
    }


    void SignCancel()
    {
        windowManerger.SignWindow.SetActive(false);
    }

    void OpenSignWindow()
    {
            windowManerger.SignWindow.SetActive(true);
            LoginWindow.SetActive(false);     
    }

    //FavoritWindow設定
    void Favorit()
    {
        
        //開啟favirit時檢查網路狀態
        CheckNetWork(); 
        
        // The list is looked up before album control is disabled, and closed if it is showing.
        GameObject scrollview = GameObject.Find("ScrollView");
        //當AlbumImage開啟的情況下先關閉其功能
        windowManerger.AlbumImageControl.GetComponent<AlbumImageControl>().CanControl = false;
        windowManerger.AlbumImageCheck.SetActive(false);

        if (scrollview != null) {
            if (scrollview.activeInHierarchy)
            {
                scrollview.SetActive(false);
            }
        }

        

        // 當狀態發現沒登入的情況下並且favorite正在被顯示的情況下關掉win login
        if (  PlayerPrefs.GetString("ID") != "null" && !LoginWindow.activeInHierarchy )
        {
        }
        else if( PlayerPrefs.GetString("ID") != "null" && LoginWindow.activeInHierarchy)
        {
            LoginWindow.SetActive(false);
        }
        else if (PlayerPrefs.GetString("ID") == "null" && LoginWindow.activeInHierarchy)
        {
            LoginWindow.SetActive(false);
        }
        else if (PlayerPrefs.GetString("ID") == "null" && !LoginWindow.activeInHierarchy)
        {
            LoginWindow.SetActive(true);
        }



      

        // 當狀態發現 已經登入 但是 darw was not open 的情況下打開 Favorite Window //
        if (PlayerPrefs.GetString("ID") != "null" && !FavoritWindow.activeInHierarchy)
        {
            FavoritWindow.SetActive(true);
        }

        //狀態發現 已經登入 但是 darw was already open 的情況下關掉 Favorite Window //
        else if (PlayerPrefs.GetString("ID") != "null" && FavoritWindow.activeInHierarchy)
        {
            FavoritWindow.SetActive(false);
        }

        // 狀態發現 沒有登入 但是 darw was already open 的情況下關掉 Favorite Window //
        else if(PlayerPrefs.GetString("ID") == "null" && FavoritWindow.activeInHierarchy )
        {
            FavoritWindow.SetActive(false);
        }
        

        
        // 當狀態發現 沒有登入 但是 darw was not open 的情況下關掉 Favorite Window //
        else if (PlayerPrefs.GetString("ID") == "null" && !FavoritWindow.activeInHierarchy)
        {
            FavoritWindow.SetActive(false);
        }

        
    }

    //加入收藏
    void AddFavorit(GameObject AddOBJ){
        // Works only when logged in. AddOBJ must be in ObjectList, because IndexOf returns -1
        // otherwise and strlist[-1] throws.
        if (PlayerPrefs.GetString("ID") != "null") {
            List<string> strlist = GameObject.Find("GameObjectManerger").GetComponent<GameObjectManerger>().ObjectUrlList ;
        List<GameObject> objlist = GameObject.Find("GameObjectManerger").GetComponent<GameObjectManerger>().ObjectList;
        int tar = objlist.IndexOf(AddOBJ);
        // Sends the URL stored at the same index as the model, which relies on the two lists being
        // parallel.
        JsonLoader.SendMessage("AddFavorite",strlist[tar] );
        }
        
        }
	
	/// 刪除我的最愛功能
	public void DeleteFavoriteCheck(){
		// Runs on a favorite item's copy. It opens the central confirm dialog and records this
		// button's parent item as the deletion target.
		GameObject.Find ("ButtonFunction").GetComponent<ButtonFuntion>().DeleteFavoriteWindow.SetActive(true);
		GameObject.Find ("ButtonFunction").GetComponent<ButtonFuntion>().DeleteTarget = transform.parent.gameObject;
	}

    

	public void CancelDeleteFavoriteCheck(){
		GameObject.Find ("ButtonFunction").GetComponent<ButtonFuntion>().DeleteFavoriteWindow.SetActive(false);
	}
	
	public void DeleteFavorite(){
		// Runs on the central instance, where DeleteFavoriteCheck stored DeleteTarget.
		StartCoroutine(DeleteFavoriteFunction(DeleteTarget));
	}
	
	IEnumerator DeleteFavoriteFunction(GameObject target){
	        string url = target.GetComponent<ItemInfo>().url;
		
		WWW www = new WWW( "http://service.example/wshim.php?op=mfd&fb_id=" + WWW.EscapeURL(PlayerPrefs.GetString("ID")) + "&info_url="+ WWW.EscapeURL(url));
		
		yield return www;
		
		
		print(www.url);
		
		if (www.error == null)
			Destroy(target);
		DeleteFavoriteWindow.SetActive(false);
	}
	
    void OutDeleteFavoriteMode() {
       
        // IconFrontList and DeleteIconFrontList are walked with one index, so they must be the
        // same length and in the same order.
        List<GameObject> IconFront = windowManerger.FavoritManager.GetComponent<FavoritManager>().IconFrontList;
        List<GameObject> IconDelete = windowManerger.FavoritManager.GetComponent<FavoritManager>().DeleteIconFrontList;
        // Shows the enter-delete-mode control again and hides the cancel control.
        windowManerger.FavoritManager.GetComponent<FavoritManager>().DeleteMode.SetActive(true);
        GameObject.Find("CancelDeleteMode").SetActive(false);

        for (int i = 0; i < IconFront.Count; i++) {

			IconFront[i].SetActive(true);
            IconDelete[i].SetActive(false);
        }

        List<GameObject> usedItems = windowManerger.FavoritManager.GetComponent<FavoritManager>().UsedItem;

        for (int i = 0; i < usedItems.Count; i++) {
            // Restores each used item's click handler to GetMore, so a tap opens details again
            // instead of selecting.
            usedItems[i].transform.GetComponent<UIButtonMessage>().functionName = "GetMore";
        }
       
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Toggles one favorite between normal and selected. It swaps IconFront and DeletingIconFront,
    /// and adds or removes the item in the scroll view's delete set.
    /// </summary>
    void ChooseDelteItem() {

        if (DeletingIconFront.activeInHierarchy)
        {
			IconFront.SetActive(true);
            DeletingIconFront.SetActive(false);
            GameObject.Find("FavoriteVerticalScrollView").SendMessage("RemoveDeleteObj", gameObject);
        }
        else {
            IconFront = transform.Find("IconFront").gameObject;
			IconFront.SetActive(false);
            DeletingIconFront.SetActive(true);
            GameObject.Find("FavoriteVerticalScrollView").SendMessage("AddDeleteObj", gameObject);
        }
        

    }

    void SendDeleteOBJ() {
        List<GameObject> deletelist = windowManerger.FavoritManager.GetComponent<FavoritManager>().DeleteList;
        List<GameObject> IconFrontList = windowManerger.FavoritManager.GetComponent<FavoritManager>().IconFrontList;
        List<GameObject> IconFrontDeleteList = windowManerger.FavoritManager.GetComponent<FavoritManager>().DeleteIconFrontList;
        List<GameObject> used_list = windowManerger.FavoritManager.GetComponent<FavoritManager>().UsedItem;

        for (int i = 0; i < deletelist.Count; i++) {
            // The position in UsedItem is also the index into both icon lists. An item missing
            // from UsedItem gives -1 and throws.
            int index = used_list.IndexOf(deletelist[i]);
            IconFrontList[index].SetActive(true);
            IconFrontDeleteList[index].SetActive(false);

            // Renamed items are marked "nullItem" before the scroll view receives ReLoadAll.
            deletelist[i].name = "nullItem";
        }

        GameObject.Find("FavoriteVerticalScrollView").SendMessage("ReLoadAll");
        

        //delete 主要是將垃圾清除
        deletelist.Clear();

        

       
    }

    public void CancelQuit() {
        QuitWindow.SetActive(false);
    }
    public void Quit() {
        Application.Quit();
    }

    public void UnActiveSelf(GameObject self) {
        // Hides the object, its parent and its grandparent. The object needs at least two
        // ancestors.
        self.SetActive(false);
        self.transform.parent.gameObject.SetActive(false);
        self.transform.parent.parent.gameObject.SetActive(false);
    }


    //按下註冊按鈕並檢查格式是否正確
    public void Sign(){

        // SignLabel order is email, password, confirmation.
        string email = SignLabel[0].value;
        string password = SignLabel[1].value;
        string confirmPassword = SignLabel[2].value;

        bool isEmail = System.Text.RegularExpressions.Regex.IsMatch(email,
            @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");


        // Checks run in the order email, length, then match. Only the first failure is reported,
        // and only a minimum length of 8 is enforced.
        if (isEmail && password.Length >= 8 && password == confirmPassword)
        {
            print("都對");
            Message.color = Color.white;
            Message.text = "註 冊";
            // The email and password are read and passed to the coroutine before the fields are
            // cleared below.
            this.SendLoginSignMessage("mreg");
            //防止第二次註冊會傳送密碼過去被欄位被設為""所以必須是
            SignLabel[1].value = string.Empty;
            SignLabel[2].value = string.Empty;
            SignWindow.SetActive(false);
        }
        else if (!isEmail)
        {
            Message.color = Color.red;
            Message.text = "Email格式不對!";
        }
        else if (password.Length < 8)
        {
            Message.text = "密碼太短!請輸入8-12個字元";
            Message.color = Color.red;
        }
        else if (password != confirmPassword)
        {
            Message.color = new Color(1f, 0f, 0f, 0.8f);         
            Message.text = "密碼輸入不一致請重新輸入!";
            // Both password fields are cleared on a mismatch so they are typed again together.
            SignLabel[1].value = string.Empty;
            SignLabel[2].value = string.Empty;
        }


        
    }


    //登入功能按鈕部分
    public void Login() {
        //檢查有沒有輸入過東西
        if (LoginLabel[0].value != string.Empty)
        {
            // Only the account field is tested for emptiness. An empty password is still sent.
            this.SendLoginSignMessage("mlogin");
        }
        else {
            TargetLabel.text = "請輸入帳號密碼";
            TargetLabel.color = new Color(1f, 0f, 0f, 0.8f);
        }
    
    }


    //登出功能按鈕
    public void LogOut() {
        BackGround.SetActive(false);
        // Writing "null" returns every ID check to the logged-out branch.
        PlayerPrefs.SetString("ID", "null");
        NeedLoginMessage.SetActive(true);

        SeriesItem.GetComponent<SeriesItemManeger>().SeriesListPage[0] = 0;
        // Favorite entries sit two levels below the first series item.
        Transform FavoriteContent = SeriesItem.GetComponent<SeriesItemManeger>().SeriesList[0].transform.GetChild(0).GetChild(0);
        SeriesItem.GetComponent<SeriesItemManeger>().SeriesList[0].SetActive(false);
        windowManerger.FavoriteMessage.SetActive(true);
        // Destroy is deferred to the end of the frame, so childCount stays stable while the loop
        // runs.
        for (int i = 0; i <= FavoriteContent.childCount - 1;i++ )
        {
            Destroy(FavoriteContent.GetChild(i).gameObject);
        }
        
        // The series item is hidden while its content is cleared, then shown again.
        SeriesItem.GetComponent<SeriesItemManeger>().SeriesList[0].SetActive(true);
        ProfileWindow.SetActive(false);
    }

    //傳送註冊/登入Form訊息
    public void SendLoginSignMessage( string op ) {
        
        // Only "mreg" and "mlogin" are handled. Any other op does nothing.
        switch (op)
        {
            case "mreg":

                string id = SignLabel[0].value;
                string ps = SignLabel[1].value;

                
                StartCoroutine(LoginSign(op, id, ps));
                break;

            case "mlogin":

                 // id and ps were declared in the mreg section. A switch block is one scope, so
                 // mlogin only assigns them again.
                 id = LoginLabel[0].value;
                 ps = LoginLabel[1].value;

               
                StartCoroutine(LoginSign(op, id, ps));
                break;

        }
    }

    //傳送註冊/登入訊息協成
    IEnumerator LoginSign(string op, string Id, string ps)
    {
        // op is inserted as given, while the ID and password are URL-escaped.
        WWW www = new WWW( "http://service.example/wshim.php/?op=" + op + "&fb_id=" + WWW.EscapeURL(Id) + "&pswd=" + WWW.EscapeURL(ps));
        
        yield return www;

        

        // The response text must equal one of these codes exactly. Any other response changes
        // nothing.
        switch (www.text)
        {
        //訊息接收到代碼時要如何做好對應的處理
            //帳密有錯
            case "login_fail":
                TargetLabel.text = "帳號或密碼錯誤，請重新輸入。";
                TargetLabel.color = new Color(1f, 0f, 0f, 0.8f);
                break;

            //成功
            case "login_success":

                BackGround.SetActive(false);
                TargetLabel.color = Color.white;
                windowManerger.FavoriteMessage.SetActive(false);
                // Storing the ID ends the "null" logged-out state before favorites are requested.
                PlayerPrefs.SetString("ID", Id);
                JsonLoader.SendMessage("LoadFavorite");
                NeedLoginMessage.SetActive(false);

                LoginWindow.SetActive(false);
                MainButton.SetActive(true);
                BottomBannerBackGround.SetActive(false);

                break;

            //註冊功能成功但未驗證。
            case "check_email":
                 // The EmailMessage child is shown to say the registration still needs email
                 // confirmation.
                 MessageBox.SetActive(true);
                 MessageBox.transform.FindChild("EmailMessage").gameObject.SetActive(true);
                break;

        }

    }

    //選單功能按鈕
    public void MainButtonFunction(GameObject button)
    {

        // The pressed button is identified by its Image sprite name. Unknown names do nothing.
        string SpriteName = button.GetComponent<UnityEngine.UI.Image>().sprite.name;
        
        switch (SpriteName)
        {

            //截圖
            case "ShotButton":
                GameObject.Find("TakeShot").SendMessage("GetCapture");

                break;

            //掃描輔助
            case "QrCodeSmallButton":

                // Only the button tagged MainButton also hides MainIcon and returns to the main
                // mode before scanning.
                if (button.tag == "MainButton")
                {
                    //在主畫面的情況下關閉5個小圖
                    MainIcon.SetActive(false);
                    //回到掃描模式
                    BackMainMode();
                }

                CheckNetWork();
                GameObject.Find("Cube").SendMessage("ScanQrCode");

                print("QrCodeButton");
                break;

            //秀畫面數功能
            case "CountShotSmallButton":
                GameObject.Find("TakeShot").SendMessage("CountCapture");
                
                print("CountShotButton");
                break;
                
        }



    }

    //打開模型列表
    public void OpenModelList()
    {

        if (MainIcon.activeInHierarchy)
        {
            MainIcon.SetActive(false);
        }

        // Scene control is disabled while the model list covers the view.
        GameObject.Find("UserControl").GetComponent<UserControl>().CanControl = false;
        MainGroup.SetActive(false);
        ModelGroup.SetActive(true);
        BackGround.SetActive(true);
        LoginWindow.SetActive(false);
        ProfileWindow.SetActive(false);
        
        //打開時會自動offset所以要補上那一段功能
        if (LoginWindow.activeInHierarchy) { LoginWindow.SetActive(true); }
        
        //offset 打開來時
        if (!BottomBannerBackGround.activeInHierarchy) {
            BottomBannerBackGround.SetActive(true);
        }
        //offset 另一個區塊時
        if (MainButton.activeInHierarchy) {
            MainButton.SetActive(false);
        }

       

    }

    //回到模型掃描模式
    public void BackMainMode()
    {

        
        print("bakc");
        //當在顯示模型窗格時：
        if (windowManerger.ModelWindow.activeInHierarchy)
        {
            // When the model detail window is showing, going back returns to the series list
            // instead of the scan view.
            windowManerger.ModelListBackGround.SetActive(true);
            ModelSeriesBanner.SetActive(true);
            windowManerger.ModelWindow.SetActive(false);
            windowManerger.ModelSeriesBanner.SetActive(true);

            // Reactivates the ModelGroup child named after the selected series, as LoadModel does.
            string selectName = SeriesItem.GetComponent<SeriesItemManeger>().Selected.name;
            ModelGroup.transform.FindChild(selectName).gameObject.SetActive(true);

                  
        }
        else
        {
            // Otherwise it restores the scan view: control enabled, main group shown, list and
            // overlays hidden.
            GameObject.Find("UserControl").GetComponent<UserControl>().CanControl = true;
            ProfileWindow.SetActive(false);
            MainGroup.SetActive(true);
            ModelGroup.SetActive(false);
            BackGround.SetActive(false);
         
            if (!MainButton.activeInHierarchy)
            {
                MainButton.SetActive(true);
            }
            if (BottomBannerBackGround.activeInHierarchy)
            {
                BottomBannerBackGround.SetActive(false);
            }
         
        }
       
    }

    public void ModelWindow()
    {

        // Copies this item's url, AssetName and version into the shared ModelWindow's ItemInfo,
        // where LoadModel reads them when a download starts.
        windowManerger.ModelSeriesBanner.SetActive(false);
        windowManerger.TopMidText.GetComponent<UnityEngine.UI.Text>().text = "模型";
        windowManerger.ModelWindow.SetActive(true);
        ItemInfo info = windowManerger.ModelWindow.GetComponent<ItemInfo>(), self = GetComponent<ItemInfo>();
        info.url = self.url; info.AssetName = self.AssetName; info.version = self.version;
        
    }


    public void Profile()
    {
       

        //防止背景被點到
        GameObject.Find("UserControl").GetComponent<UserControl>().CanControl = true;


        // Logged out toggles the login window, and logged in toggles the profile window.
        // BackGround and the bottom banner follow that window, and MainButton does the opposite.
        if (PlayerPrefs.GetString("ID") == "null" )
        {
          if (LoginWindow.activeInHierarchy)
            {
                LoginWindow.SetActive(false);
                BackGround.SetActive(false);
                BottomBannerBackGround.SetActive(false);

                MainButton.SetActive(true);
                }
            else
            {
                LoginWindow.SetActive(true);
                BackGround.SetActive(true);
                BottomBannerBackGround.SetActive(true);

                MainButton.SetActive(false);
                }
            

        }
        else {
            if (ProfileWindow.activeInHierarchy)
            {
                ProfileWindow.SetActive(false);
                BackGround.SetActive(false);
                BottomBannerBackGround.SetActive(false);

                MainButton.SetActive(true);
            }
            else
            {
                ProfileWindow.SetActive(true);
                BackGround.SetActive(true);
                BottomBannerBackGround.SetActive(true);

                MainButton.SetActive(false);
            }
            
        
        }

     }

    public void OpenSign()
    {
      
            // Shows the sign-up window in place of the login window.
            SignWindow.SetActive(true);
            LoginWindow.SetActive(false);   
    }

    public void OpenBrowserGetModel()
    {
        Application.OpenURL("http://portal.example/index.php");
    
    }
}

/*
 * Downloads an asset bundle through Unity's cache, spawns the GameObject named by AssetName from
 * it, and shows progress in a window. The DownloadAndCache coroutine fills the shared www and
 * request fields, which Update polls each frame to drive the progress text and logo spin. Start
 * must run first, since it finds and hides the MovieTexture object the coroutine later shows.
 * StopCoroutine clears the same fields and resets the window.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class CachingLoad : MonoBehaviour {
    private WWW www;
    public GameObject DeleteModel_Btn;
    public GameObject AddFavorite_Btn;
    private string BundleURL;
    public string AssetName;
    /// <summary>
    /// Passed to LoadFromCacheOrDownload: a cached bundle with this version is reused, and a
    /// different number forces a fresh download.
    /// </summary>
    public int version;
    public GUIText text;
    public GameObject StartPostion;
    public GameObject Bar;
    public GameObject ProgressWindow;
    public GameObject MovieTexture;
    public string url;
    public bool scaleCube;
    private float ScaleSpeed = 1;
    private AssetBundleRequest request;
    public RectTransform Cube;
    private float width;
    private float height;
    public string PathURL;
    void Start()
    {
        PathURL = "jar:file://" + Application.dataPath + "!/assets/";
        MovieTexture = GameObject.Find("MovieTexture");
        // Stays hidden until a loaded object tagged MovieTexture turns it back on.
        MovieTexture.SetActive(false);
    }
    void Update()
    {
        if (request != null)
        {
            // Progress runs from 0 to 1 and is shown as a whole percent, so 0.456 becomes "45".
            ProgressWindow.transform.FindChild("Text").GetComponent<Text>().text = ((int)(request.progress * 100)).ToString();
            // At exactly 1 the request is dropped so this block stops, user control returns, and
            // the text resets to "0".
            if (request.progress == 1)
            {
                request = null;
                GameObject.Find("UserControl").GetComponent<UserControl>().CanControl = true;
                ProgressWindow.SetActive(false);
                ProgressWindow.transform.FindChild("Text").GetComponent<Text>().text = "0";
            }
        }
        // Shows the window only while an error-free download is still running; logo speed follows
        // progress, so 0.5 gives 2500.
        if (www != null && www.error == null && !www.isDone)
        {
            ProgressWindow.SetActive(true);
            ProgressWindow.transform.FindChild("Text").GetComponent<Text>().text = ((int)(www.progress * 100)).ToString();
            ProgressWindow.transform.FindChild("Logo").GetComponent<LogoAutoRotate>().Speed = www.progress * 5000;
        }
    }
    IEnumerator DownloadAndCache()
    {
        // Every "zip" in the URL is replaced, so ".../a.zip" becomes ".../a.unity3d".
        url = url.Replace("zip", "unity3d");
        // Wait for the Caching system to be ready
        while (!Caching.ready)
            yield return null;
       
            using (www = WWW.LoadFromCacheOrDownload(url, version))
         
            {
                ProgressWindow.transform.FindChild("Message").GetComponent<Text>().text = "下載模型資源";
                yield return www;
                if (www.error != null)
                {
                    throw new System.Exception("WWW download had an error:" + www.error);
                }
                
                    AssetBundle bundle = www.assetBundle;
                    // The local load holds the request because Update may set the request field to
                    // null once progress reaches 1.
                    AssetBundleRequest load = request = bundle.LoadAsync(AssetName, typeof(GameObject));
                    ProgressWindow.transform.FindChild("Message").GetComponent<Text>().text = "產生模型";
                    yield return request;
                    GameObject OBJ = load.asset as GameObject;
                    GameObject NewObject = Instantiate(OBJ) as GameObject;
                    NewObject.name = AssetName;
                    if (NewObject.tag == "MovieTexture")
                    {
                        MovieTexture.SetActive(true);
                            NewObject.SendMessage("LoadAudio", url);
                    }
                    for (int i = 0; i < NewObject.transform.childCount; i++)
                    {
                        Material OBJMaterial = NewObject.transform.GetChild(i).renderer.material;
                        // Each direct child's shader is looked up again by its own name; deeper
                        // descendants are not touched.
                        OBJMaterial.shader = Shader.Find(OBJMaterial.shader.name);
                    }
                    GameObject.Find("GameObjectManerger").SendMessage("Add", NewObject);
                    WindowManarger windowManerger = GameObject.Find("WindowManerger").GetComponent<WindowManarger>();
                    windowManerger.AlbumImageCheck.SetActive(false);
                    windowManerger.AlbumImageControl.GetComponent<AlbumImageControl>().CanControl = false;
                    GameObject.Find("UserControl").SendMessage("GetObj", NewObject);
                    yield return new WaitForSeconds(4);
                    www = null;
                    // Unload(false) frees the bundle data but keeps objects already instantiated
                    // from it.
                    bundle.Unload(false);
            
        }
    }
    /// <summary>
    /// Clearing www and request stops both progress blocks in Update, then the UI returns to idle.
    /// </summary>
    void StopCoroutine()
    {
        www = null;
        request = null;
        GameObject.Find("UserControl").GetComponent<UserControl>().CanControl = true;
        ProgressWindow.SetActive(false);
        ProgressWindow.transform.FindChild("Text").GetComponent<Text>().text = "0";
        ProgressWindow.transform.FindChild("Logo").GetComponent<LogoAutoRotate>().Speed = 0;
    }
}

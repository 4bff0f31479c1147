using UnityEngine;
using System.Collections;

public class Bulletin : MonoBehaviour {
	string url;
	// Use this for initialization
	void Start () {
		StartCoroutine ("LoadBulletin");
	}
	
	// Update is called once per frame
	void Update () {

	
	}
	IEnumerator LoadBulletin()
	{
		// The int overload excludes the maximum, so the id is 1 to 5; the same id picks the photo.
		int Ran=Random.Range(1,6);
		WWW wwwdata = new WWW ("http://bulletin.example/wshim.php?info_id="+Ran.ToString()+"&open_mode=unity");
		yield return  wwwdata;
		System.Collections.IList entries = MiniJSON.Json.Deserialize(wwwdata.text) as System.Collections.IList;
		// With no array entry the link stays unset; else the first entry must be a dictionary with
		// info_url, and anything else throws and stops the coroutine before the photo loads.
		if (entries != null && entries.Count > 0)
			url=(entries [0] as System.Collections.IDictionary) ["info_url"].ToString();
		wwwdata = new WWW ("http://bulletin.example/_photo/Bulletin"+Ran.ToString()+".jpg");
		yield return  wwwdata;
		GetComponent<UnityEngine.UI.RawImage>().texture =wwwdata.texture;
		wwwdata = null;
	}
	public void CancelBulletin()
	{
		gameObject.SetActive (false);
	}
	public void GoBulletinUrl()
	{
		System.Uri target;
		// Opens only absolute http or https links; until the fetch sets url, nothing happens.
		if (string.IsNullOrEmpty (url)
		    || !System.Uri.TryCreate (url, System.UriKind.Absolute, out target)
		    || (target.Scheme != System.Uri.UriSchemeHttp && target.Scheme != System.Uri.UriSchemeHttps))
		{
			return;
		}
		Application.OpenURL (url);
	}
}

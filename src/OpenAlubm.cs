/*
 * Loads the newest picture file in the app's data folder onto AlbumImage, then gives touch control
 * to AlbumImageControl and takes it from UserControl.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Linq;

/// <summary>
/// Places the newest picture of the device's album on AlbumImage and hands control to AlbumImageControl.
/// </summary>
public class OpenAlubm : MonoBehaviour {

	IEnumerator OpenGallery() {
		WindowManarger windowManerger = GameObject.Find("WindowManerger").GetComponent<WindowManarger>();
		// The newest by last write time among .png and .jpg files; with none, Last throws.
		string newest = new DirectoryInfo(Application.persistentDataPath).GetFiles()
			.Where(file => file.Extension == ".png" || file.Extension == ".jpg")
			.OrderBy(file => file.LastWriteTimeUtc).Last().FullName;
		WWW www = new WWW("file://" + newest);
		yield return www;
		Texture2D photo = www.texture;
		GameObject image = windowManerger.AlbumImage;
		image.SetActive(true);
		image.renderer.material.mainTexture = photo;
		//寬固定 600,高依照圖片比例
		image.transform.localScale = new Vector3(600, 1, 600f * photo.height / photo.width);
		windowManerger.AlbumImageControl.SendMessage("GetProportion");
		windowManerger.AlbumImageControl.GetComponent<AlbumImageControl>().CanControl = true;
		GameObject.Find("UserControl").GetComponent<UserControl>().CanControl = false;
		windowManerger.AlbumImageCheck.SetActive(true);
	}
}

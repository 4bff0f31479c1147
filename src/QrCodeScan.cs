/*
 * Turns on the camera object and decodes its frames with ZXing, one try per frame, until a code
 * reads. A code ending in .zip becomes the ModelLoader's url with version 0, is recorded with
 * GameObjectManerger and is then downloaded.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using ZXing;

/// <summary>
/// Reads camera frames until a QR code decodes; a model url (.../AssetName.zip) in it is loaded by the ModelLoader.
/// </summary>
public class QrCodeScan : MonoBehaviour {
	public GameObject ModelLoader;
	private bool Scanning;

	void ScanQrCode() {
		GameObject webcam = GameObject.Find("WindowManerger").GetComponent<WindowManarger>().webCamTexture;
		webcam.SetActive(true);
		if (!webcam.GetComponent<CamTexture1>().ActionCam.isPlaying) {
			webcam.SendMessage("RenderStart");
		}
		// Scanning keeps a second call from starting another scan.
		if (!Scanning) {
			StartCoroutine(Scan(webcam.GetComponent<CamTexture1>()));
		}
	}

	IEnumerator Scan(CamTexture1 cam) {
		Scanning = true;
		Result result = null;
		while (result == null) {
			yield return null;
			Color32[] pixels = cam.ActionCam.GetPixels32();
			byte[] rgba = new byte[pixels.Length * 4];
			for (int i = 0; i < pixels.Length; i++) {
				rgba[4 * i] = pixels[i].r;
				rgba[4 * i + 1] = pixels[i].g;
				rgba[4 * i + 2] = pixels[i].b;
				rgba[4 * i + 3] = pixels[i].a;
			}
			// An empty frame, when no camera picture is there, is skipped and tried again next
			// frame.
			if (pixels.Length > 0) {
				result = new BarcodeReaderGeneric().Decode(new RGBLuminanceSource(rgba, cam.ActionCam.width, cam.ActionCam.height, RGBLuminanceSource.BitmapFormat.RGBA32));
			}
		}
		Scanning = false;
		if (result.Text.EndsWith(".zip")) {
			CachingLoad loader = ModelLoader.GetComponent<CachingLoad>();
			loader.url = result.Text;
			// …/Chair.zip gives AssetName Chair.
			loader.AssetName = Path.GetFileNameWithoutExtension(result.Text);
			loader.version = 0;
			GameObject.Find("GameObjectManerger").SendMessage("AddOBJUrl", result.Text);
			ModelLoader.SendMessage("DownloadAndCache");
		}
	}
}

using UnityEngine;

/// <summary>
/// Saves screenshots into the album and shows how many were taken in its Text.
/// </summary>
public class TakeShot : MonoBehaviour {
	private int Count;

	void GetCapture() {
		Application.CaptureScreenshot("ScreenShot" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png");
		Count++;
	}

	void CountCapture() {
		GetComponent<UnityEngine.UI.Text>().text = Count.ToString();
	}
}

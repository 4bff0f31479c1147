using UnityEngine;

/// <summary>
/// Shows the device camera on this object's material; starts on the back camera.
/// </summary>
public class CamTexture1 : MonoBehaviour {
	public WebCamTexture ActionCam;

	void Start () {
		ActionCam = new WebCamTexture(DeviceName(false));
	}

	string DeviceName(bool front) {
		foreach (WebCamDevice device in WebCamTexture.devices) {
			if (device.isFrontFacing == front) {
				return device.name;
			}
		}
		return null;
	}

	void RenderStart() {
		renderer.material.mainTexture = ActionCam;
		ActionCam.Play();
	}

	//切換前後鏡頭
	void ChangeBackFrontCamera() {
		ActionCam.Stop();
		ActionCam = new WebCamTexture(DeviceName(ActionCam.deviceName == DeviceName(false)));
		RenderStart();
	}
}

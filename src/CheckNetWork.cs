using UnityEngine;

/// <summary>
/// Shows its message while the device has no network.
/// </summary>
public class CheckNetWork : MonoBehaviour {
	public GameObject Message;

	void Check() {
		Message.SetActive(Application.internetReachability == NetworkReachability.NotReachable);
	}
}

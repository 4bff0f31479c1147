using UnityEngine;

/// <summary>
/// Shows or hides the ad banner; the ad service itself is not part of this app.
/// </summary>
public class ADManerger : MonoBehaviour {
	public GameObject Banner;

	void Visible(bool show) {
		Banner.SetActive(show);
	}
}

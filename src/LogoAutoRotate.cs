using UnityEngine;

/// <summary>
/// Turns the logo about z by Speed degrees per second.
/// </summary>
public class LogoAutoRotate : MonoBehaviour {
	public float Speed;

	void Update () {
		transform.Rotate(0, 0, Speed * Time.deltaTime);
	}
}

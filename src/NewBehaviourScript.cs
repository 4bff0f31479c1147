using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

	}

	/// <summary>
	/// Fires only when the pointer is over this object's collider.
	/// </summary>
	void OnMouseEnter ()
	{
		// Prints a fixed marker text to the console.
		print ("wd");
	}
}

/*
 * Turns the object back to world forward whenever its parent's forward direction differs from the
 * one cached on the last change.
 */
using UnityEngine;

public class BillBoard : MonoBehaviour
{

	Vector3 ParentForWard;
	Vector3 LastParentForWard;
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		ParentForWard = transform.parent.forward;
		if(ParentForWard != LastParentForWard)
			{
				transform.forward = Vector3.forward;
				LastParentForWard = ParentForWard;
			}
	}
}

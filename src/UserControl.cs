using UnityEngine;

/// <summary>
/// Turns, moves and scales the held model by touch: one finger turns it about y, two fingers whose
/// distance changes scale it, two fingers moving together move it. In TutorialMode each gesture's
/// size is reported to the tutorial.
/// </summary>
public class UserControl : MonoBehaviour {
	public bool CanControl = true;
	public bool TutorialMode;
	public TutorialManager Tutorial;
	private GameObject Target;

	//指定要控制的模型
	public void GetObj(GameObject obj) {
		Target = obj;
	}

	void Update () {
		if (!CanControl || Target == null) {
			return;
		}
		if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved) {
			float turn = Input.GetTouch(0).deltaPosition.x;
			Target.transform.Rotate(0, turn, 0);
			Report(Mathf.Abs(turn), "Rotate");
		}
		else if (Input.touchCount == 2) {
			Touch first = Input.GetTouch(0);
			Touch second = Input.GetTouch(1);
			float distance = (first.position - second.position).magnitude;
			float lastDistance = ((first.position - first.deltaPosition) - (second.position - second.deltaPosition)).magnitude;
			if (distance != lastDistance && lastDistance > 0) {
				Target.transform.localScale = Target.transform.localScale * (distance / lastDistance);
				Report(Mathf.Abs(distance - lastDistance), "Scale");
			}
			else if (first.deltaPosition.magnitude > 0) {
				Target.transform.position += (Vector3)first.deltaPosition * 0.01f;
				Report(first.deltaPosition.magnitude, "Move");
			}
		}
	}

	void Report(float amount, string phase) {
		if (TutorialMode) {
			Tutorial.CountPhase(amount, phase);
		}
	}
}

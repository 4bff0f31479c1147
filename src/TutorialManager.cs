/*
 * Drives a five-step tutorial in which each StepFunction call applies the current step's UI
 * changes and then advances Step. Step 1 shows the QR panel, and Update slides Code down until its
 * y drops below zero. Step 2 sets up the model loader and turns on gesture counting. CountPhase
 * adds rotate, move or scale amounts only while Step is 3, 4 or 5 respectively. Update then fires
 * the next step once the tally reaches 2000 and resets it.
 */
using UnityEngine;

[System.Serializable]
public class TutorialManager : MonoBehaviour {
	/// <summary>
	/// True only while Code is sliding into place after step 1.
	/// </summary>
	private bool Step1=false;
	public GameObject Qrcode;
	public GameObject Code;
	public GameObject TutorialCanvas;
	public GameObject ModelLoader;
	public GameObject TouchPhaseTutorial;
	public UserControl UserContorl;
	public int Step=1;
	public float CountTouchPhasePoint;
	private bool CountTouchPhase=false;
	void Update () {
		if(Step1){
			Vector2 CodePosition = Code.GetComponent<RectTransform> ().anchoredPosition;
			if (CodePosition.y >= 0) {
				// Moves 300 units per second, about 5 units per frame at 60 fps.
				Code.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (CodePosition.x, CodePosition.y - (Time.deltaTime * 300));
			} else {
				// The last frame overshoots below zero, so the position snaps back to the origin.
				Code.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
				Step1 = false;
			}
		}
		if (CountTouchPhase && CountTouchPhasePoint >= 2000) {
			StepFunction ();
			// Resetting lets the next gesture stage start counting from zero.
			CountTouchPhasePoint = 0;
		}
	}
		
	public void StepFunction(){
		switch (Step) {
		case 1:
			Qrcode.SetActive (true);
			TutorialCanvas.SetActive (false);
			Step1 = true;
			break;
		case 2:
			Code.SetActive (false);
			Qrcode.SetActive (false);
			TutorialCanvas.SetActive (true);
			ModelLoader.GetComponent<CachingLoad> ().AssetName = "103_BABY";
			ModelLoader.GetComponent<CachingLoad> ().version = 0;
			ModelLoader.GetComponent<CachingLoad> ().url = "http://models.example//3d/models3d/103_BABY.zip";
			ModelLoader.GetComponent<CachingLoad> ().scaleCube = true;
			TouchPhaseTutorial.transform.GetChild (0).gameObject.SetActive (true);
			UserContorl.TutorialMode = true;
			CountTouchPhase = true;
			break;
		case 3:
			TouchPhaseTutorial.transform.GetChild (1).gameObject.SetActive (true);
			TouchPhaseTutorial.transform.GetChild (0).gameObject.SetActive (false);
			break;
		case 4:
			TouchPhaseTutorial.transform.GetChild (2).gameObject.SetActive (true);
			TouchPhaseTutorial.transform.GetChild (1).gameObject.SetActive (false);
			break;
		case 5:
			UserContorl.TutorialMode = false;
			TouchPhaseTutorial.transform.GetChild (2).gameObject.SetActive (false);
			break;
		}
		// Step still increments past 5, where no case matches.
		Step += 1;
	}

	public void CountPhase(float value,string Phase){
		print (value);
		switch (Phase) {
		case "Rotate":
			if (Step == 3) {
				CountTouchPhasePoint += value;
			}
			break;
		case "Move":
			if (Step == 4) {
				CountTouchPhasePoint += value;
			}
			break;
		case "Scale":
			if (Step == 5) {
				CountTouchPhasePoint += value;
			}
			break;
		}
	}
}

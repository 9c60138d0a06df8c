/*
 * Settings screen: loads the saved music and sound-effect volumes, lets the player change them
 * with two sliders redrawn on every OnGUI pass, and writes them back only when the return button
 * is pressed, then fades to the Title scene. Music is stopped on entry, and the camera turns
 * slowly in FixedUpdate.
 */
using UnityEngine;

public class ConfigManager : MonoBehaviour {
	
	// The save data key
	private const string VOLBGM = "VolumeBGM";
	private const string VOLSE = "VolumeSE";
	
	public GameObject objGuiTextBGM, objGuiTextSE;
	private GUIText guiTextBGM, guiTextSE;
	
	public GameObject objGuiTextBGMNum, objGuiTextSENum;
	private GUIText guiTextBGMNum, guiTextSENum;
	
	private GameObject cameraObject;
	
	private float volBGM;
	private float volSE;
	
	// Use this for initialization
	void Start () {
		
		guiTextBGM = objGuiTextBGM.GetComponent<GUIText>();
		guiTextSE = objGuiTextSE.GetComponent<GUIText>();
		guiTextBGM.fontSize = Screen.height / 15;
		guiTextSE.fontSize = Screen.height / 15;
		
		guiTextBGMNum = objGuiTextBGMNum.GetComponent<GUIText>();
		guiTextSENum = objGuiTextSENum.GetComponent<GUIText>();
		guiTextBGMNum.fontSize = Screen.height / 15;
		guiTextSENum.fontSize = Screen.height / 15;
		
		cameraObject = GameObject.FindWithTag("MainCamera");
		
		// GetFloat returns 0 for a key never saved, so both sliders start at zero on a first run.
		volBGM = PlayerPrefs.GetFloat(VOLBGM);
		volSE = PlayerPrefs.GetFloat(VOLSE);
		
		// Initialize the BGM.
		Sound.StopBgm();
		
		// Initialize the SE.
		Sound.LoadSe("select2", "select2");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Turns 0.05 degrees about the vertical axis per fixed step, so the speed does not depend on
	/// frame rate.
	/// </summary>
	void FixedUpdate () {
		// Rotate the camera.
		cameraObject.transform.Rotate(0f, 0.05f, 0f);
	}
	
	void OnGUI () {
		
		// Adjust the sliders for the volume.
		float sliderX = Screen.width / 2;
		float sliderY = Screen.height / 5;
		float sliderWidth = Screen.width / 3;
		float sliderHeight = Screen.height / 15;
		volBGM = GUI.HorizontalSlider(new Rect(sliderX, sliderY, sliderWidth, sliderHeight), volBGM, 0.0f, 1.0f);
		volSE = GUI.HorizontalSlider(new Rect(sliderX, sliderY*2, sliderWidth, sliderHeight), volSE, 0.0f, 1.0f);
		// Shown as a whole percent, truncated: 0.756 becomes 75.
		guiTextBGMNum.text = string.Empty + (int)(volBGM*100f);
		guiTextSENum.text = string.Empty + (int)(volSE*100f);
		
		// Adjust the buttons.
		float buttonWidth = Screen.width / 3;
		float buttonHeight = Screen.height / 7;
		GUIStyle buttonStyle = GUI.skin.GetStyle("button");
		// This changes the skin's shared button style, so the font size applies to every button
		// drawn with it.
		buttonStyle.fontSize = (int)(buttonHeight / 3);
		// With n = 4 the button's top is at buttonHeight * 5, five sevenths down the screen, below
		// the sliders at one and two fifths.
		int n = 4;
		
		// Return to the title if the button is clicked.
		if(GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, buttonHeight + n++ * buttonHeight, buttonWidth, buttonHeight), "Back to the Title\nタイトルに戻る"))
		{
			// This is the only write of the volumes on this screen, so slider changes are kept
			// only when leaving through this button.
			PlayerPrefs.SetFloat(VOLBGM, volBGM);
			PlayerPrefs.SetFloat(VOLSE, volSE);
			
			Sound.PlaySe("select2", 0, 1.0f);
			
			FadeManager.Instance.LoadLevel("Title", 0.5f);
		}
	}
}

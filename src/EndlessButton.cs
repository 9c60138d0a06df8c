/*
 * Title-screen button for the endless mode with two-click selection: the first click on it selects
 * it, plays "select1", tints it green and writes the Japanese and English descriptions every
 * frame; a second click plays "select2" and fades to the Endless scene in half a second. Any other
 * click deselects it and restores the colour saved in Start.
 */
using UnityEngine;

public class EndlessButton : MonoBehaviour
{
	public GameObject objDescJapanese,objDescEnglish;
	
	
	private GUIText descJapanese,descEnglish;
	
	private bool isSelected;
	
	private Color origColor;
	
	// Use this for initialization
	void Start ()
	{
		isSelected = false;
		origColor = this.guiTexture.color;
		
		// Adjust the size of the button.
		Vector2 buttonSize = new Vector2(Screen.width / 8, Screen.height / 10);
		this.guiTexture.pixelInset = new Rect(this.guiTexture.pixelInset.x, this.guiTexture.pixelInset.y, buttonSize.x, buttonSize.y);
		
		Sound.LoadSe("select1", "select1");
		Sound.LoadSe("select2", "select2");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			descJapanese = objDescJapanese.GetComponent<GUIText>();
			descEnglish = objDescEnglish.GetComponent<GUIText>();
			// Cleared on every press before the hit tests, so a deselecting press leaves both
			// texts empty.
			descJapanese.text = string.Empty;
			descEnglish.text = string.Empty;
			
			if(!isSelected && this.guiTexture.HitTest(Input.mousePosition))
			{
				isSelected = true;
				Sound.PlaySe("select1");
			}
			else if(isSelected && this.guiTexture.HitTest(Input.mousePosition))
			{
				Sound.PlaySe("select2");
				FadeManager.Instance.LoadLevel("Endless", 0.5f);
			}
			else
			{
				isSelected = false;
				this.guiTexture.color = origColor;
			}
		}
		
		if(isSelected)
		{
			descJapanese = objDescJapanese.GetComponent<GUIText>();
			descEnglish = objDescEnglish.GetComponent<GUIText>();
			descJapanese.text = "ミスなしでどれだけターゲットに当てられるかを競います。";
			descEnglish.text = "Hit the target a lot more without mistakes.";
			
			// Change the color of the button.
			this.guiTexture.color = new Color(0.2f, 0.7f, 0.2f);
		}
	}
}

/*
 * Title-screen button that needs two clicks: the first click on its texture selects it, plays
 * "select1", tints it green and fills the Japanese and English description texts; a second click
 * on it plays "select2" and fades to the Config scene in half a second. A click anywhere else
 * deselects it and restores its colour.
 */
using UnityEngine;

public class ConfigButton : MonoBehaviour
{
	public GameObject objDescJapanese,objDescEnglish;
	
	
	private GUIText descJapanese,descEnglish;
	
	private bool isSelected;
	
	private Color origColor;
	
	// Use this for initialization
	void Start ()
	{
		isSelected = false;
		// Kept so a deselecting click can undo the green tint.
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
			// Every press clears both texts before the hit tests, so a press that deselects leaves
			// them empty, while a selecting press has them refilled below in the same frame.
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
				FadeManager.Instance.LoadLevel("Config", 0.5f);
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
			descJapanese.text = "設定です。";
			descEnglish.text = "This is a config.";
			
			// Change the color of the button.
			this.guiTexture.color = new Color(0.2f, 0.7f, 0.2f);
		}
	}
}

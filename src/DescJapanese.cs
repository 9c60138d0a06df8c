/*
 * Sizes the attached Japanese description text to one twentieth of screen height.
 */
using UnityEngine;

public class DescJapanese : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		this.guiText.fontSize = Screen.height / 20;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}

/*
 * Runs one round of the distance mode: a short "GET SET"/"GO" countdown, a live score display, a
 * pause menu, and a result screen that saves a new best either to the appC Cloud leaderboard or to
 * PlayerPrefs. Update picks one phase per frame from the flags, and OnGUI draws the matching
 * buttons. Score, start and game-over state are static, so other scripts can report through
 * setScore and endGame without a reference; Start resets them because static fields keep their
 * values across scene loads.
 */
using UnityEngine;

public class DistanceGameManager : MonoBehaviour
{
	/// <summary>
	/// Leaderboard id used to activate, read and write the best distance.
	/// </summary>
	private const int ldIdScore       = 1589;
	private const string PREF_TARGET_DISTANCE = "Distance";
	private int hiscore;
	private bool isMenuOpen;
	private static bool isChangeScene;	// This value is true if fading.
	private static bool isGameover;
	private bool isScoreSaved;
	
	public GameObject objguiTextScore, objguiTextHiscore;
	private GUIText guiTextScore, guiTextHiscore;
	
	private AppCCloud appCCloud;
	private AppCCloud.LeaderBoard leaderBoard;
	
	public static int score = 0;
	
	public GameObject objguiTextCountDown;
	private GUIText guiTextCountDown;
	private float timer;
	public static bool isStart;
	
	void Awake()
	{
		// Created in Awake so the client exists before Start asks it for the leaderboard.
		this.appCCloud = new AppCCloud().On(AppCCloud.API.LeaderBoard).Start();
	}
	
	// Use this for initialization
	void Start ()
	{
		score = 0;
		// The countdown starts at 2 seconds; "GO" appears once it falls to 1, and the last second
		// fades the text out.
		timer = 2.0f;
		DistanceGameManager.isGameover = false;
		DistanceGameManager.isChangeScene = false;
		this.isMenuOpen = false;
		this.isScoreSaved = false;
		DistanceGameManager.isStart = false;
		
		guiTextScore = objguiTextScore.GetComponent<GUIText>();
		guiTextHiscore = objguiTextHiscore.GetComponent<GUIText>();
		guiTextCountDown = objguiTextCountDown.GetComponent<GUIText>();
		
		// Get the scores from 'Lucky Game Center'.
		appCCloud.Gamers.setActiveLeaderBoards(new int[]{ldIdScore});
		appCCloud.Gamers.IncPlayCount();
		this.leaderBoard = appCCloud.Gamers.GetLeaderBoard(ldIdScore);
		
		// A leaderboard with a non-empty name counts as available; otherwise the best comes from
		// PlayerPrefs, where GetInt gives 0 if nothing was saved. The same test picks where a new
		// best is saved.
		if(this.leaderBoard != null && this.leaderBoard.Name != string.Empty)
		{
			this.hiscore = this.leaderBoard.Score;
		}
		else
		{
			this.hiscore = PlayerPrefs.GetInt(PREF_TARGET_DISTANCE);
		}
		
		// Display the distances.
		guiTextHiscore.text = "HISCORE : " + this.hiscore + "m";
		guiTextScore.text = "SCORE : " + DistanceGameManager.score + "m";
		
		// Display the count down.
		guiTextCountDown.fontSize = Screen.height / 3;
		// Casting 2.0 shows "2" until the first Update.
		guiTextCountDown.text = (int)this.timer + string.Empty;
		
		Sound.LoadSe("cheer", "cheer");
		Sound.LoadSe("whistle", "whistle");
		Sound.LoadSe("select1", "select1");
		Sound.LoadSe("select2", "select2");
		Sound.LoadSe("pi", "pi");
		Sound.LoadSe("piin", "piin");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Count down.
		if(!DistanceGameManager.isStart)
		{
			timer -= Time.deltaTime;
			
			// The old text is compared after the overwrite: only the first frame turns "2" into
			// "GET SET", so "pi" plays once and later frames stay silent.
			string tempGuiText = guiTextCountDown.text;
			
			guiTextCountDown.fontSize = Screen.height / 5;
			guiTextCountDown.text = "GET SET";
			
			// Adjust the last command.
			if(timer <= 1.0f+float.Epsilon) {
				guiTextCountDown.fontSize = Screen.height / 3;
				guiTextCountDown.text = "GO";
				Sound.PlaySe("piin");
				DistanceGameManager.isStart = true;
			}
			else if( tempGuiText != guiTextCountDown.text ){
				Sound.PlaySe("pi");
			}
		}
		else if(this.isMenuOpen && !DistanceGameManager.isGameover)
		{
			// Stop the game if the player opened the menu.
			Time.timeScale = 0.0f;
		}
		else if(DistanceGameManager.isGameover && !isChangeScene)
		{
			// Show the scores when the game is over.
			objguiTextHiscore.transform.position = new Vector3(0.5f, 0.85f, 1);
			guiTextHiscore.anchor = TextAnchor.UpperCenter;
			guiTextHiscore.fontSize = Screen.height / 9;
			guiTextHiscore.text = "RESULT";
			objguiTextScore.transform.position = new Vector3(0.5f, 0.7f, 1);
			guiTextScore.anchor = TextAnchor.UpperCenter;
			guiTextScore.fontSize = Screen.height / 9;
			// Strictly greater, so tying the best does not count. Example: with a best of 40, a 55
			// m throw shows "HISCORE! : 55m".
			if(DistanceGameManager.score > this.hiscore)
			{
				// If the player got the best score, make a sound.
				guiTextScore.text = "HISCORE! : " + DistanceGameManager.score + "m";
				// This branch runs every frame, so the flag limits the save and the cheer to once
				// per round.
				if(!this.isScoreSaved)
				{
					if(this.leaderBoard != null && this.leaderBoard.Name != string.Empty)
					{
						// Save the scores on 'Lucky Game Center'.
						appCCloud.Gamers.SetLeaderBoard(ldIdScore, DistanceGameManager.score);
					}
					else
					{
						// Save the scores.
						PlayerPrefs.SetInt(PREF_TARGET_DISTANCE, DistanceGameManager.score);
						PlayerPrefs.Save();
					}
					Sound.PlaySe("cheer", 1, 0.8f);
					this.isScoreSaved = true;
				}
			}
			else
			{
				guiTextScore.text = "SCORE : " + DistanceGameManager.score + "m";
			}
		}
		else if(DistanceGameManager.isGameover && isChangeScene)	// Resume the game if fading.
		{
			Time.timeScale = 1.0f;
		}
		else
		{
			// During the second after "GO", timer falls from 1 toward 0 and is used directly as
			// the alpha, fading the text out.
			if(0 <= timer && timer <= 1.0f+float.Epsilon)
			{
				timer -= Time.deltaTime;
				guiTextCountDown.color = new Color(guiTextCountDown.color.r, guiTextCountDown.color.g, guiTextCountDown.color.b, timer);
			}
			
			if(timer <= 0.0f)
			{
				timer -= Time.deltaTime;
				// After the fade the countdown object is removed; timer stays below zero from then
				// on, so the fade branch is not entered again.
				Destroy(objguiTextCountDown);
			}
			
			// Also restores normal speed after "Back to the Game" closes the menu, undoing the
			// pause branch's zero time scale.
			Time.timeScale = 1.0f;
			
			// Display the scores.
			guiTextHiscore.text = "HISCORE : " + this.hiscore + "m";
			guiTextScore.text = "SCORE : " + DistanceGameManager.score + "m";
		}
	}
	
	public static void setScore(int s)
	{
		// Scores before "GO" or after game over are ignored; a negative value is stored as 0, e.g.
		// setScore(-3) gives 0.
		if(DistanceGameManager.isStart && !DistanceGameManager.isGameover)
		{
			if(s < 0) DistanceGameManager.score = 0;
			else      DistanceGameManager.score = s;
		}
	}
	
	public static void endGame()
	{
		// Ignored once a retry or title fade has begun, so the round does not switch to the result
		// screen mid-fade.
		if(!DistanceGameManager.isChangeScene)
		{
			DistanceGameManager.isGameover = true;
		}
	}
	
	void OnGUI()
	{
		// Only one of three button sets is drawn: the menu button while playing, the pause menu,
		// or the result buttons.
		if(!this.isMenuOpen && !DistanceGameManager.isGameover)
		{
			// Adjust the menu button.
			float menuButtonWidth = Screen.width / 8;
			float menuButtonHeight = Screen.height / 8;
			GUIStyle menuButtonStyle = GUI.skin.GetStyle("button");
			menuButtonStyle.fontSize = (int)(menuButtonHeight / 3);
			
			if(GUI.Button(new Rect(Screen.width - menuButtonWidth, 0, menuButtonWidth, menuButtonHeight), "Menu\nメニュー"))
			{
				this.isMenuOpen = true;
				Sound.PlaySe("select1", 0, 1.0f);
			}
		}
		else if(this.isMenuOpen && !DistanceGameManager.isGameover)
		{
			// Show the other buttons also.
			float buttonWidth = Screen.width / 3;
			float buttonHeight = Screen.height / 7;
			GUIStyle buttonStyle = GUI.skin.GetStyle("button");
			buttonStyle.fontSize = (int)(buttonHeight / 3);
			int n = 0;
			
			// Back to the game if the button is pushed.
			if(GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, buttonHeight + n++ * buttonHeight, buttonWidth, buttonHeight), "Back to the Game\nゲームに戻る"))
			{
				this.isMenuOpen = false;
				
				Sound.PlaySe("select1", 0, 1.0f);
			}
			n++;
			
			// Retry the game.
			if(GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, buttonHeight + n++ * buttonHeight, buttonWidth, buttonHeight), "Retry\nリトライ"))
			{
				this.isMenuOpen = false;
				DistanceGameManager.isChangeScene = true;
				
				Sound.PlaySe("select2", 0, 1.0f);
				
				// Reloads the active scene, so the round restarts through Start's resets.
				string nextScene = Application.loadedLevelName;
				FadeManager.Instance.LoadLevel(nextScene, 0.5f);
			}
			n++;
			
			// Return to the title.
			if(GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, buttonHeight + n++ * buttonHeight, buttonWidth, buttonHeight), "Back to the Title\nタイトルに戻る"))
			{
				this.isMenuOpen = false;
				DistanceGameManager.isChangeScene = true;
				
				Sound.PlaySe("select2", 0, 1.0f);
				
				FadeManager.Instance.LoadLevel("Title", 0.5f);
			}
		}
		else if(DistanceGameManager.isGameover)
		{
			// Show the result.
			// Size of the buttons.
			float buttonWidth = Screen.width / 3;
			float buttonHeight = Screen.height / 9;
			GUIStyle buttonStyle = GUI.skin.GetStyle("button");
			buttonStyle.fontSize = (int)(buttonHeight / 3);
			int n = 4;
			
			// Retry
			if(GUI.Button(new Rect(Screen.width / 4 - buttonWidth / 2, buttonHeight + n * buttonHeight, buttonWidth, buttonHeight), "Retry\nリトライ"))
			{
				DistanceGameManager.isChangeScene = true;
				
				Sound.PlaySe("select2", 0, 1.0f);
				
				string nextScene = Application.loadedLevelName;
				FadeManager.Instance.LoadLevel(nextScene, 0.5f);
			}
			
			// Show the leader board
			if(GUI.Button(new Rect(Screen.width / 4 * 3 - buttonWidth / 2, buttonHeight + n++ * buttonHeight, buttonWidth, buttonHeight), "Leader Board\nランキング"))
			{
				Sound.PlaySe("select1", 0, 1.0f);
				
				this.appCCloud.Gamers.OpenGamersView();
			}
			n++;
			
			// Return to the title
			if(GUI.Button(new Rect(Screen.width / 4 - buttonWidth / 2, buttonHeight + n++ * buttonHeight, buttonWidth, buttonHeight), "Back to the Title\nタイトルに戻る"))
			{
				DistanceGameManager.isChangeScene = true;
				
				Sound.PlaySe("select2", 0, 1.0f);
				
				FadeManager.Instance.LoadLevel("Title", 0.5f);
			}
		}
	}
}

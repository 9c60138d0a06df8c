/*
 * Runs the timed mode: a countdown from 4 comes before a 30 second round in which static addScore,
 * called on each hit, raises a shared score capped at 500. The high score comes from an AppCCloud
 * leaderboard when one is returned with a name, and otherwise from PlayerPrefs; a beaten high
 * score is saved once to whichever source was used. Update moves through countdown, play, paused
 * menu and time-up states, pausing time with Time.timeScale, and OnGUI draws the matching buttons,
 * including one that opens the leaderboard view.
 */
using UnityEngine;

/// <summary>
/// Timelimitゲームを管理するクラス
/// </summary>
public class TimelimitGameManager : MonoBehaviour {

	public static int score = 0;				// スコア

	// AppC用
	const int ldIdScore = 1577;					// ID

	const string PREF_TARGET_TIMELIMIT = "Target_Timelimit";	// リーダーボードのIDと同じにする

	// ハイスコア
	private int hiscore;

	// フラグ
	private bool isMenuOpen;		// メニューが開いているか
	private static bool isChangeScene;		// シーンを遷移しているか
	private static bool isGameover;			// ゲームオーバーかどうか
	/// <summary>
	/// Keeps the new high score from being saved again, since the time-up branch of Update runs
	/// every frame.
	/// </summary>
	private bool isSaved;

	// スコアのGUIText参照用
	public GameObject objguiTextScore;
	public GameObject objguiTextHiscore;
	private GUIText guiTextScore;
	private GUIText guiTextHiscore;

	private AppCCloud appCCloud;
	private AppCCloud.LeaderBoard leaderBoard;

	/* カウントダウン */
	public GameObject objguiTextCountDown;
	private GUIText guiTextCountDown;
	private float timer;
	public static bool isStart;

	/* タイムリミット */
	public GameObject objguiTextTime;
	private GUIText guiTextTime;
	private float timerTime;

	/// <summary>
	/// Created in Awake, which Unity runs before Start, so Start can already use appCCloud.Gamers.
	/// </summary>
	void Awake () {

		appCCloud = new AppCCloud().On(AppCCloud.API.Gamer).Start();
		
	}

	void Start () {

		// スコアの初期化
		score = 0;

		/* カウントダウン */
		timer = 4;

		/* タイムリミット */
		timerTime = 30;

		// フラグの管理
		isGameover = false;
		isChangeScene = false;
		isMenuOpen = false;
		isSaved = false;
		isStart = false;
		
		// スコアのGUITextの参照を取得
		guiTextScore = objguiTextScore.GetComponent<GUIText>();
		guiTextHiscore = objguiTextHiscore.GetComponent<GUIText>();

		// カウントダウンのGUITextの参照を取得
		guiTextCountDown = objguiTextCountDown.GetComponent<GUIText>();

		// タイムリミットのGUITextの参照を取得
		guiTextTime = objguiTextTime.GetComponent<GUIText>();

		appCCloud.Gamers.setActiveLeaderBoards(new int[] { ldIdScore });
		appCCloud.Gamers.IncPlayCount();

		leaderBoard = appCCloud.Gamers.GetLeaderBoard(ldIdScore);

		// A missing leaderboard, or one with an empty name, falls back to PlayerPrefs, where
		// GetInt gives 0 if no score was saved.
		if (leaderBoard != null && leaderBoard.Name != string.Empty) {
			
			//ハイスコアを取得
			hiscore = leaderBoard.Score;
			
		} else {
			
			// AppC Gamersが使えなかったら
			hiscore = PlayerPrefs.GetInt(PREF_TARGET_TIMELIMIT);
			
		}
		
		// ハイスコアを表示
		guiTextHiscore.text = "HISCORE : " + hiscore;
		
		// スコアの表示
		guiTextScore.text = "SCORE : " + score;

		// カウントダウンのフォントサイズを調整
		guiTextCountDown.fontSize = Screen.height / 3;
		
		// カウントダウン
		guiTextCountDown.text = (int)timer + string.Empty;

		// タイムリミットのフォントサイズを調整
		guiTextTime.fontSize = Screen.height / 12;
		
		// タイムリミット
		guiTextTime.text = timerTime.ToString("f2");
		
		// BGMを停止する
		Sound.StopBgm();
		
		// SEのロード
		Sound.LoadSe("cheer", "cheer");
		Sound.LoadSe("whistle", "whistle");
		Sound.LoadSe("select1", "select1");
		Sound.LoadSe("select2", "select2");
		Sound.LoadSe("pi", "pi");
		Sound.LoadSe("piin", "piin");

		// BGMをロード
		Sound.LoadBgm("earth", "earth");
		
		//マックスボリュームを 0.8に設定して再生
		Sound.PlayBgm("earth", 0.8f);

	}

	void Update () {

		// 開始前のカウントダウン中なら
		if (!isStart) {

			// カウントダウン
			timer -= Time.deltaTime;

			// 残りタイムを表示
			string prevTime = guiTextCountDown.text;

			guiTextCountDown.text = (int)timer + string.Empty;

			if (timer <= 1) {

				// 開始
				guiTextCountDown.text = "GO";

				// SEの再生
				Sound.PlaySe("piin");

				// timer is left at about 1 and keeps running after the start, driving the fade of
				// GO below.
				isStart = true;

			} else if (prevTime != guiTextCountDown.text) {

				// SEの再生
				Sound.PlaySe("pi");

			}

		} else {

			// メニューを開いたらscore更新を止める
			if (isMenuOpen) {
				
				// Checked first; with the menu open this branch replaces the play branch, so the
				// round timer stops and time is frozen.
				Time.timeScale = 0.0f;
				
			} else if (isGameover && !isChangeScene) {

				// スコアのフォントサイズを調整
				objguiTextHiscore.transform.position = new Vector3(0.5f, 0.85f, 1.0f);
				guiTextHiscore.anchor = TextAnchor.UpperCenter;
				guiTextHiscore.fontSize = Screen.height / 9;

				// スコアの表示
				guiTextHiscore.text = "Time is up";
				
				objguiTextScore.transform.position = new Vector3(0.5f, 0.7f, 1.0f);
				guiTextScore.anchor = TextAnchor.UpperCenter;
				guiTextScore.fontSize = Screen.height / 9;
				
				// ハイスコアの表示
				if (score > hiscore) {

					// ハイスコアならhiscoreを表示
					guiTextScore.text = "HISCORE! : " + score;
					
					if (!isSaved) {
						
						if (leaderBoard != null
						    && leaderBoard.Name != string.Empty) {
							// With a leaderboard in use only the server score is set; PlayerPrefs
							// is written only as the fallback.
							appCCloud.Gamers.SetLeaderBoard(ldIdScore, score);
						} else {
							// AppCのサーバに接続できなくてもとりあえずプレファレンスにセーブしておく
							PlayerPrefs.SetInt(PREF_TARGET_TIMELIMIT, score);
							PlayerPrefs.Save();
							
						}

						// 一度サーバに送ったらisSavedをtrueにして二回目以降送らないようにする
						isSaved = true;

						// ファンファーレのSEを再生
						Sound.PlaySe("cheer", 3, 0.8f);

					}
					
				} else {

					// ハイスコアでなかったらscoreを表示
					guiTextScore.text = "SCORE : " + score;

				}
				
				// Time stays frozen on the result screen until a button sets isChangeScene and the
				// next branch restores it.
				Time.timeScale = 0.0f;
				
			} else if (isGameover && isChangeScene) {

				// 一応ここで戻しておく
				Time.timeScale = 1f;

			} else {
				
				/* カウントダウン */
				if (0 <= timer && timer <= 1) {
					// カウントダウン
					timer -= Time.deltaTime;
					
					guiTextCountDown.color = new Color(guiTextCountDown.color.r,
					                                   guiTextCountDown.color.g,
					                                   guiTextCountDown.color.b,
					                                   timer);

				}
				
				if (timer <= 0) {
					// カウントダウン
					timer -= Time.deltaTime;

					// timer keeps falling below 0, so the fade step above never again touches the
					// destroyed text.
					Destroy (objguiTextCountDown);

				}
				
				// メニューが閉じたら、時間を再開
				Time.timeScale = 1.0f;
				
				// ハイスコアの表示
				guiTextHiscore.text = "HISCORE : " + hiscore;
				
				// スコアの表示
				guiTextScore.text = "SCORE : " + score;

				/* タイムリミット */
				// カウントダウン
				timerTime -= Time.deltaTime;
				
				// 残りタイムを表示
				guiTextTime.text = timerTime.ToString("f2");
				
				// Skipped once a scene change has begun, so choosing Retry or Title during play
				// does not trigger the time-up whistle.
				if (timerTime <= 0 && !isChangeScene) {

					// タイムリミットを空にする
					guiTextTime.text = string.Empty;

					// ゲームオーバー
					isGameover = true;

					// ホイッスルのSEを再生
					Sound.PlaySe("whistle", 2, 1f);

				}

			}

		}

	}

	//ターゲットに球が当たった時に増えるスコア
	public static void addScore() {

		// ゲームが始まっていて、ゲームオーバーでなかったら
		if ( isStart && !isGameover ) {

			score++;

			// Capped: from 499 a hit gives 500, and at 500 the score stays 500.
			if (score >= 500) // スコアが500点を超えたら
			{
				score = 500; // スコアを500点に抑える
			}

		}

	}

	//ターゲットに球が当たった時に増えるスコア
	public static void addScore(int num) {
		
		// ゲームが始まっていて、ゲームオーバーでなかったら
		if ( isStart && !isGameover ) {
			
			// Same cap for larger steps: 498 plus 5 gives 503, which is cut to 500.
			score += num;
			
			if (score >= 500) // スコアが500点を超えたら
			{
				score = 500; // スコアを500点に抑える
			}
			
		}
		
	}
	
	/// <summary>
	/// スコアを取得します
	/// </summary>
	/// <returns>スコア</returns>
	public static int getScore() {
		return score;
	}
	
	void OnGUI () {
		
		// ゲーム進行中でかつメニュー非表示時に描画
		if (!isMenuOpen && !isGameover) {
			
			// 画面サイズでボタンのサイズを決定
			float w = Screen.width / 8;
			float h = Screen.height / 8;
			
			// ボタンのスキンを指定
			GUIStyle buttonStyle = GUI.skin.GetStyle("button");
			
			// 描画するフォントサイズの設定
			buttonStyle.fontSize = (int)(h / 3);
			
			// 左クリック時
			if (GUI.Button(new Rect(Screen.width - w, 0, w, h), "Menu\nメニュー")) {
				
				isMenuOpen = true;
				
				// SEの再生
				Sound.PlaySe("select1");
				
			}
			
		}
		// ゲーム進行中かつメニュー表示時
		else if (isMenuOpen && !isGameover) {
			
			// 画面サイズでボタンのサイズを決定
			float w = Screen.width / 3;
			// Taller rows than on the result screen; with i at 0, 2 and 4, the three buttons sit
			// at y = h, 3h and 5h.
			float h = Screen.height / 7;
			
			// ボタンのスキンを指定
			GUIStyle buttonStyle = GUI.skin.GetStyle("button");
			
			// 描画するフォントサイズの設定
			buttonStyle.fontSize = (int)(h / 3);
			
			// 描画するボタンのｙ座標用の変数
			int i = 0;
			
			if (GUI.Button(new Rect(Screen.width / 2 - w / 2, h + i++ * h, w, h), "Back to the Game\nゲームに戻る")) {
				
				isMenuOpen = false;
				
				// SEの再生
				Sound.PlaySe("select1");
				
			}
			
			i++;
			
			if (GUI.Button(new Rect(Screen.width / 2 - w / 2, h + i++ * h, w, h), "Retry\nリトライ")) {
				
				isMenuOpen = false;
				
				isChangeScene = true;
				
				// SEの再生
				Sound.PlaySe("select2");
				
				// ゲームをリトライ
				string levelname = Application.loadedLevelName;
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel(levelname, 0.5f);
				
			}
			
			i++;
			
			if (GUI.Button(new Rect(Screen.width / 2 - w / 2, h + i++ * h, w, h), "Back to the Title\nタイトルに戻る")) {
				
				isMenuOpen = false;
				
				isChangeScene = true;
				
				// SEの再生
				Sound.PlaySe("select2");
				
				// タイトルに戻る
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Title", 0.5f);
				
			}
			
		}
		// ゲーム終了時(メニューに関係なく)
		else if (!isMenuOpen && isGameover) {
			
			// 画面サイズでボタンのサイズを決定
			float w = Screen.width / 3;
			float h = Screen.height / 9;
			
			// ボタンのスキンを指定
			GUIStyle buttonStyle = GUI.skin.GetStyle("button");
			
			// 描画するフォントサイズの設定
			buttonStyle.fontSize = (int)(h / 3);
			
			// 描画するボタンのｙ座標用の変数
			int i = 4;
			
			// リトライ
			if (GUI.Button(new Rect(Screen.width / 4 - w / 2, h + i * h, w, h), "Retry\nリトライ")) {
				
				isChangeScene = true;
				
				// SEの再生
				Sound.PlaySe("select2");
				
				// ステージをリトライ
				string levelname = Application.loadedLevelName;
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel(levelname, 0.5f);
				
			}
			
			// ランキングを表示
			if (GUI.Button(new Rect(Screen.width / 4 * 3 - w / 2, h + i++ * h, w, h), "Leader Board\nランキング")) {
				
				// SEの再生
				Sound.PlaySe("select1");
				
				// Opens the leaderboard view without changing scene, so isChangeScene stays false.
				appCCloud.Gamers.OpenGamersView();
				
			}
			
			i++;
			
			// タイトルに戻る
			if (GUI.Button(new Rect(Screen.width / 4 - w / 2, h + i++ * h, w, h), "Back to the Title\nタイトルに戻る")) {
				
				isChangeScene = true;
				
				// SEの再生
				Sound.PlaySe("select2");
				
				// タイトルに戻る
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Title", 0.5f);
				
			}

		}

	}
	
}

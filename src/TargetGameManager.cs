/*
 * Runs one target stage. Static flags, shared with the static endGame that TargetCollisionManager
 * calls on a collision, record whether the game is over, whether it was cleared and whether a
 * scene change has started; Start resets them because statics outlive scene loads. Update pauses
 * time while the menu is open and writes CLEAR!! or Failure... once the game ends. OnGUI shows a
 * Menu button during play, a pause menu, and after the end a result grid that offers the next
 * stage when this scene's clear flag is saved.
 */
using UnityEngine;

/// <summary>
/// ターゲットゲームを管理するクラス
/// </summary>
public class TargetGameManager : MonoBehaviour {
	
	// フラグ
	private bool isMenuOpen;		// メニューが開いているか

	public static bool isGameover = false;	// ゲームオーバーかどうか
	/// <summary>
	/// Set by every button that loads a scene; from then on endGame does nothing and Update stops
	/// rewriting the result text.
	/// </summary>
	private static bool isChangeScene;		// シーンを遷移しているか
	private static bool isCleared;			// クリアしたかどうか

	// GUITextの参照用
	public GameObject objGuiTextClear;
	private GUIText guiTextClear;

	// GUITextの参照用
	public GameObject objGuiTextStage;
	private GUIText guiTextStage;
	
	void Start () {
		
		// フラグの管理
		isGameover = false;
		isChangeScene = false;
		isMenuOpen = false;
		isCleared = false;
		
		// GUITextの参照を取得
		guiTextClear = objGuiTextClear.GetComponent<GUIText>();
		guiTextStage = objGuiTextStage.GetComponent<GUIText>();
		
		// 文字サイズを調整
		guiTextStage.fontSize = Screen.height / 12;
		
		// プレイしているステージ名を表示
		string scene = Application.loadedLevelName;
		guiTextStage.text = scene.ToUpper();
		
		// SEをロード
		Sound.LoadSe("clear", "clear");
		Sound.LoadSe("bubuu", "bubuu");
		Sound.LoadSe("select1", "select1");
		Sound.LoadSe("select2", "select2");
		
	}
	
	void Update () {
		
		// メニューを開いたらscore更新を止める
		if (isMenuOpen && !isGameover) {
			
			// Checked each frame, so once the menu closes, or a button sets isChangeScene, control
			// reaches the last branch and time runs again.
			Time.timeScale = 0.0f;
			
		} else if (isGameover && !isChangeScene) {
			
			// ゲームオーバー時のフォントサイズを調整
			guiTextClear.fontSize = Screen.height / 6;
			
			// クリアしていたら
			if (isCleared) {
				
				guiTextClear.text = "CLEAR!!";
				
			}
			// クリアしていなかったら
			else {
				
				// 文字を黒に
				guiTextClear.color = Color.black;
				guiTextClear.text = "Failure...";
				
			}
			
		} else {
			
			// メニューが閉じたら、時間を再開
			Time.timeScale = 1.0f;
			
		}
		
	}

	/// <summary>
	/// ゲームが終了時に呼ばれる
	/// </summary>
	public static void endGame(bool isClear) {

		// ゲームが終了していなければ
		if ( !isGameover && !isChangeScene )
		{
			isGameover = true;
			isCleared = isClear;

			if (isCleared) {

				string scene = Application.loadedLevelName;

				// ステージのクリア情報を更新
				PlayerPrefs.SetInt("Clear" + scene, 1);
				
				// SEの鳴らすbgmとマックスボリュームを指定
				Sound.PlaySe("clear", 1, 0.6f);

			}
			else {

				// SEの鳴らすbgmとマックスボリュームを指定
				Sound.PlaySe("bubuu", 1, 0.6f);

			}
		}

	}
	
	void OnGUI() {
		
		// ゲーム進行中でかつメニュー非表示時に描画
		if (!isMenuOpen && !isGameover) {
			
			// 画面サイズでボタンのサイズを決定
			float w = Screen.width / 8;
			float h = Screen.height / 8;
			
			// ボタンのスキンを指定
			GUIStyle buttonStyle = GUI.skin.GetStyle("button");
			
			// 描画するフォントサイズの設定
			buttonStyle.fontSize = (int)(h / 3);
			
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
			float h = Screen.height / 9;
			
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
				
				// BGMを全て停止
				Sound.StopBgm();
				
			}
			
			i++;
			
			if (GUI.Button(new Rect(Screen.width / 2 - w / 2, h + i++ * h, w, h), "Back to Stage Select\nステージ選択に戻る")) {
				
				isMenuOpen = false;
				
				isChangeScene = true;
				
				// SEの再生
				Sound.PlaySe("select2");
				
				// ステージセレクトに戻る
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("StageSelect", 0.5f);
				
				// BGMを全て停止
				Sound.StopBgm();
				
			}
			
			i++;
			
			if (GUI.Button(new Rect(Screen.width / 2 - w / 2, h + i++ * h, w, h), "Back to the Title\nタイトルに戻る")) {
				
				isMenuOpen = false;
				
				isChangeScene = true;
				
				// SEの再生
				Sound.PlaySe("select2");
				
				// タイトルに戻る
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Title", 0.5f);
				
				// BGMを全て停止
				Sound.StopBgm();
				
			}
			
		}
		// ゲーム終了時(メニューに関係なく)
		else if (isGameover) {
			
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
				
				// BGMを全て停止
				Sound.StopBgm();
				
			}
			
			// ステージセレクトに戻る
			if (GUI.Button(new Rect(Screen.width / 4 * 3 - w / 2, h + i++ * h, w, h), "Back to Stage Select\nステージ選択に戻る")) {
				
				isChangeScene = true;
				
				// SEの再生
				Sound.PlaySe("select2");
				
				// ステージセレクトに戻る
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("StageSelect", 0.5f);
				
				// BGMを全て停止
				Sound.StopBgm();
			}

			i++;
			
			// タイトルに戻る
			if (GUI.Button(new Rect(Screen.width / 4 - w / 2, h + i * h, w, h), "Back to the Title\nタイトルに戻る")) {
				
				isChangeScene = true;
				
				// SEの再生
				Sound.PlaySe("select2");
				
				// タイトルに戻る
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Title", 0.5f);
				
				// BGMを全て停止
				Sound.StopBgm();
				
			}

			string scene = Application.loadedLevelName;

			// STAGE040 is the last of the 40 stages built on the select screen, so it gets no Next
			// Stage button.
			if (scene != "STAGE040") {
				
				string nextStageName;

				// The flag stays saved, so Next Stage also appears after failing a stage that was
				// cleared before.
				if (PlayerPrefs.GetInt("Clear" + scene) == 1) {
					
					// 次のステージへ
					if (GUI.Button(new Rect(Screen.width / 4 * 3 - w / 2, h + i++ * h, w, h), "Go to Next Stage\n次のステージへ")) {
						
						isChangeScene = true;
						
						// SEの再生
						Sound.PlaySe("select2");

						// ステージ名を決める
						nextStageName = "STAGE" + string.Format("{0,0:D3}", int.Parse(scene.Substring(5, 3)) + 1);
						
						// 次のステージへ
						SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel(nextStageName, 0.5f);
						
						// BGMを全て停止
						Sound.StopBgm();
						
					}
					
				}

			}

		}
		
	}
	
}

/*
 * Builds the stage select screen: Start instantiates the stage prefab 40 times in a five-column
 * grid, naming the copies STAGE001 to STAGE040. A copy is unlocked only when the previous stage's
 * PlayerPrefs clear flag is 1, and it shows its clear mark when its own flag is 1. These flags use
 * the same "Clear" plus scene name keys that TargetGameManager.endGame writes. OnGUI switches
 * between a Menu button that pauses time and a menu that resumes play or loads the title through
 * FadeManager.
 */
using UnityEngine;

/// <summary>
/// ステージセレクトシーン用のマネージャクラス
/// ゲームのリセットや、メニュー画面
/// ステージオブジェクトの生成などを受け持つ
/// </summary>
public class StageSelectManager : MonoBehaviour {
	
	// 定数
	const int STAGENUM = 40;			// ステージの数
	const string STR_TEXT = "Text";
	const string STR_CLEAR = "Clear";
	const string STR_FLYINGDISC = "FlyingDisc";

	// ステージのプレハブ
	public GameObject stage;
	
	// フラグ
	private bool isMenuOpen;			// メニューが開いているかどうか
	
	void Start () {
		// フラグの管理
		isMenuOpen = false;
		
		// StageObject用のフォントサイズを設定する
		gameObject.guiText.fontSize = Screen.height / 9;
		
		// BGMを停止する
		Sound.StopBgm();
		
		// SEのロード
		Sound.LoadSe("select1", "select1");
		Sound.LoadSe("select2", "select2");
		
		// ステージオブジェクトの生成
		for ( int i = 0 ; i < STAGENUM ; i++ ) {
			// ステージ名を決める
			string nextStageName = "STAGE" + string.Format("{0,0:D3}", i + 1);
			// Parses the digits back out of the name and subtracts one; STAGE001 yields STAGE000,
			// which is never read because i == 0 short-circuits the check below.
			string prevStageName = "STAGE" + string.Format("{0,0:D3}", int.Parse(nextStageName.Substring(5, 3)) - 1);

			// ステージオブジェクトの実体を生成
			GameObject stageObj = Instantiate(stage,
			                                  new Vector3((i % 5) * 13, 0, (i / 5) * -10),
			                                  				Quaternion.identity) as GameObject;
			// ステージにステージ名を設定
			stageObj.name = nextStageName;
			
			// 子オブジェクトを取得
			GameObject text = stageObj.transform.FindChild (STR_TEXT).gameObject;
			GameObject flyingDisc = stageObj.transform.FindChild (STR_FLYINGDISC).gameObject;
			GameObject clear = stageObj.transform.FindChild (STR_CLEAR).gameObject;
			
			// テキストにステージ名を表示
			TextMesh textmesh = text.GetComponent<TextMesh>();
			textmesh.text = nextStageName;

			// 前のステージがクリアされているなら
			if ( i == 0 || PlayerPrefs.GetInt(STR_CLEAR + prevStageName) == 1) {
				
				// ゲームオブジェクトの有効化
				text.SetActive(true);
				flyingDisc.SetActive(true);
				stageObj.GetComponent<BoxCollider>().enabled = true;

			}
			else {
				
				// ゲームオブジェクトの無効化
				text.SetActive(false);
				flyingDisc.SetActive(false);

				// 当たり判定の無効化
				stageObj.GetComponent<BoxCollider>().enabled = false;

			}
			
			// クリアされているオブジェクトの表示
			if (PlayerPrefs.GetInt(STR_CLEAR + nextStageName) == 1) {
				clear.SetActive(true);
			}
			else {
				clear.SetActive(false);
			}

		}

	}
	
	void Update () {
		
	}
	
	void OnGUI () {

		if (!isMenuOpen) {
			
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
				
				// ゲームの全体の時間を止める
				Time.timeScale = 0f;
				
			}

		} else {
			
			// 画面サイズでボタンのサイズを決定
			float w = Screen.width / 3;
			float h = Screen.height / 7;
			
			// ボタンのスキンを指定
			GUIStyle buttonStyle = GUI.skin.GetStyle("button");
			
			// 描画するフォントサイズの設定
			buttonStyle.fontSize = (int)(h / 3);
			
			// The post-increments place the two buttons at y = 2h and y = 4h. The first button
			// uses i = 1, and the extra increment then makes i = 3 for the second, leaving one
			// empty row between them.
			int i = 1;
			
			if (GUI.Button(new Rect(Screen.width / 2 - w / 2, h + i++ * h, w, h), "Back to Stage Select\nステージ選択に戻る")) {
				
				isMenuOpen = false;
				
				// SEの再生
				Sound.PlaySe("select1");
				
				// ゲームの全体の時間を再生する
				Time.timeScale = 1f;
				
			}
			
			i++;
			
			if (GUI.Button(new Rect(Screen.width / 2 - w / 2, h + i++ * h, w, h), "Back to the Title\nタイトルに戻る")) {
				
				isMenuOpen = false;
				
				// SEの再生
				Sound.PlaySe("select2");
				
				// ゲームの全体の時間を再生する
				Time.timeScale = 1f;
				
				// タイトルに戻る
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Title", 0.5f);
				
			}

		}
		
	}
	
}

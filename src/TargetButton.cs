/*
 * Two-click button drawn by a GUITexture: the first left click on it selects it, and while
 * selected it turns green and fills two GUIText objects with Japanese and English descriptions. A
 * second click on it loads the StageSelect scene through FadeManager, and a click anywhere else
 * deselects it and restores the color saved in Start.
 */
using UnityEngine;

public class TargetButton : MonoBehaviour {

	public GameObject objDescJapanese;
	public GameObject objDescEnglish;

	// 説明用テキスト
	GUIText descJapanese;
	GUIText descEnglish;

	// ステージが選択されているかどうか
	private bool isSelected;

	private Color origColor;

	void Start () {

		// フラグの管理
		isSelected = false;

		origColor = guiTexture.color;

		// ボタンサイズを取得
		Vector2 buttonSize = new Vector2(Screen.width/8, Screen.height/10);

		// ボタンサイズを変える
		guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x,
		                                 guiTexture.pixelInset.y,
		                                 buttonSize.x, buttonSize.y);

		// SEのロード
		Sound.LoadSe("select1", "select1");
		Sound.LoadSe("select2", "select2");

	}
	
	void Update () {

		// 左クリック時
		if (Input.GetMouseButtonDown(0)) {

			// 説明文を空っぽに
			descJapanese = objDescJapanese.GetComponent<GUIText>();
			descEnglish = objDescEnglish.GetComponent<GUIText>();
			// Every click clears both texts first; if the button stays selected they are refilled
			// in the same frame, so they only end up empty after a deselecting click.
			descJapanese.text = string.Empty;
			descEnglish.text = string.Empty;
 
			// クリックされていないならクリック済みにする
			if (!isSelected && guiTexture.HitTest(Input.mousePosition)) {
				
				// フラグの管理
				isSelected = true;

				// SEの再生
				Sound.PlaySe("select1");

			}
			// クリック済みならシーンを遷移する
			else if (isSelected && guiTexture.HitTest(Input.mousePosition)) {

				// SEの再生
				Sound.PlaySe("select2");

				// フェードアウトしながらシーンを遷移
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("StageSelect", 0.5f);

			}
			// ボタンがクリックされていなかったら
			else {

				// 選択解除
				isSelected = false;
				guiTexture.color = origColor;

			}

		}

		// クリック済みなら
		if (isSelected) {

			descJapanese = objDescJapanese.GetComponent<GUIText>();
			descEnglish = objDescEnglish.GetComponent<GUIText>();

			// 説明文を表示
			descJapanese.text = "障害物を避けてターゲットを狙います。";
			descEnglish.text = "To avoid the obstacles, and aim the target.";

			// ボタンの色を緑に
			guiTexture.color = new Color(0.2f, 0.7f, 0.2f);

		}

	}
}

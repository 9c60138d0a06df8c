/*
 * Handles clicks on one stage object: each left click casts a ray from the main camera. The first
 * hit on an object with this object's name selects it, which spins its FlyingDisc child each
 * physics step. A second hit loads the scene of that name through FadeManager, and a click on
 * anything else or on nothing clears the selection.
 */
using UnityEngine;

/// <summary>
/// ステージセレクトシーンで、個々のステージを管理するクラス
/// </summary>
public class StageSelecter : MonoBehaviour {
	
	// 定数
	const string STR_FLYINGDISC = "FlyingDisc";

	// 実体参照用変数
	GameObject objFlyingDisc;
	
	// フラグ
	private bool isSelected;		// ステージが選択されているかどうか
	
	// ステージ名
	private string stageName;		// ステージ名

	void Start () {
		
		// ステージ名を取得
		stageName = gameObject.name;
		
		// 子オブジェクトを取得
		objFlyingDisc = gameObject.transform.FindChild(STR_FLYINGDISC).gameObject;
		
		// フラグの管理
		isSelected = false;
		
		// SEのロード
		Sound.LoadSe("select1", "select1");
		Sound.LoadSe("select2", "select2");
		
	}
	
	void Update () {
		
		// 左クリック時
		if (Input.GetMouseButtonDown(0)) {
			
			// レイを生成した位置の情報
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// レイとぶつかったものの情報
			RaycastHit hitInfo = new RaycastHit();
			
			// hitInfoにレイとぶつかったものの情報が入る
			if (Physics.Raycast(ray, out hitInfo)) {

				// レイが当たったオブジェクト
				GameObject hitGameObject = hitInfo.collider.gameObject;
				
				stageName = gameObject.name;
				
				// そのオブジェクトが自身と同じなら
				if (hitGameObject.name == stageName) {

					// 二回目のクリックだったら
					if (isSelected) {

						// SEの再生
						Sound.PlaySe("select2");

						// ステージに飛ぶ
						SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel(stageName, 0.5f);

					}
					// 一回目のクリックだったら
					else {

						// フラグの管理
						isSelected = true;
						
						// SEの再生
						Sound.PlaySe("select1");

					}

				}
				// 違うオブジェクトをクリックしていたら
				else {

					// フラグの管理
					isSelected = false;

				}

			}
			// 何もクリックしていなかったら
			else {
				
				// フラグの管理
				isSelected = false;
				
			}
			
		}
		
	}
	
	void FixedUpdate () {
		
		// クリックされていたら
		if ( isSelected ) {
			
			// オブジェクトを回転させる
			objFlyingDisc.transform.Rotate(0, 0, 30);
			
		}
		
	}
	
}

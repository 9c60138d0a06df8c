/*
 * Flies a thrown disc and reports on it by the loaded scene's name: Start aims it once at the
 * click, and each Update scores it and, below height zero, ends the round.
 */
using UnityEngine;

/// <summary>
/// 投げたフライングディスクを管理するクラス
/// クリックした方向に投げ、地面に落ちたらモードごとのマネージャーに知らせる
/// ターゲットへの当たりはTargetCollisionManagerが受け持つ
/// </summary>
public class FlyingDisc : MonoBehaviour {

	// 定数
	const float SPEED = 20.0f;		// 投げる速さ(m/s)

	// 投げた位置
	private Vector3 startPosition;

	void Start () {

		// 投げた位置を覚えておく
		startPosition = transform.position;

		// クリックした方向に投げる(落ちるのは重力にまかせる)
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Only the start speed is set, the ray's direction being of unit length; gravity bends the
		// path afterwards.
		rigidbody.velocity = ray.direction * SPEED;

	}

	void Update () {

		string scene = Application.loadedLevelName;

		if (scene == "Distance") {

			// 投げた位置から地面の上で進んだ距離(m)
			Vector3 distance = transform.position - startPosition;
			// Height is dropped so only ground distance counts: 3 m across and 4 m forward gives
			// 5, and the cast truncates 5.9 to 5.
			distance.y = 0;
			DistanceGameManager.setScore((int)distance.magnitude);

		}

		// 地面に落ちたら
		if (transform.position.y < 0) {

			if (scene == "Distance") {

				// ディスタンスならゲーム終了
				DistanceGameManager.endGame();

			}
			else if (scene == "Endless") {

				// エンドレスならミスでゲーム終了
				EndlessGameManager.endGame(gameObject);

			}
			else if (scene == "Timelimit") {

				// タイムリミットなら消すだけ
				Destroy(gameObject);

			}
			else {

				// ターゲットゲームは失敗
				TargetGameManager.endGame(false);

			}

		}

	}

}

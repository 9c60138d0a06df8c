/*
 * On a collision, the Endless and Timelimit scenes destroy a FlyingDisc-tagged object and pass 1
 * to that mode's addScore, while any other scene treats any collision as clearing the target game.
 */
using UnityEngine;

/// <summary>
/// Target面クリア時の当たり判定を行うマネージャー
/// </summary>
public class TargetCollisionManager : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
	
	void OnCollisionEnter(Collision other) {

		string scene = Application.loadedLevelName;

		if (scene == "Endless") {

			// エンドレスなら
			if (other.gameObject.CompareTag("FlyingDisc")) {
				Destroy (other.gameObject);
				EndlessGameManager.addScore(1);
			}

		}
		else if (scene == "Timelimit") {

			// タイムリミットなら
			if (other.gameObject.CompareTag("FlyingDisc")) {
				Destroy(other.gameObject);
				TimelimitGameManager.addScore(1);
			}

		}
		else {

			// ターゲットゲーム終了
			TargetGameManager.endGame(true);

		}

	}

}

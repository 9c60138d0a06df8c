/*
 * Stand-in for the appC Cloud SDK, not the SDK itself: its ad and leader-board server can't be
 * reached here. Only the leader boards that the game calls are kept, in the game's own saved values
 * (PlayerPrefs), so that they last from one start to the next as they would on a server.
 */
using UnityEngine;

public class AppCCloud {

	public enum API { LeaderBoard, Gamer, LEADERBOARD }

	public class LeaderBoard {

		public string Name;
		public int Score;
	}

	public class GamersService {

		int[] active = new int[0];

		static string Key(int id, string what) {
			return "AppCCloud.LeaderBoard" + id + "." + what;
		}

		public void setActiveLeaderBoards(int[] ids) {
			active = ids;
		}

		public void IncPlayCount() {
			foreach (int id in active) {
				PlayerPrefs.SetInt(Key(id, "PlayCount"), PlayerPrefs.GetInt(Key(id, "PlayCount")) + 1);
			}
		}

		// The best score so far of an active board; null for any other.
		public LeaderBoard GetLeaderBoard(int id) {
			if (System.Array.IndexOf(active, id) < 0) {
				return null;
			}
			return new LeaderBoard { Name = "LeaderBoard " + id, Score = PlayerPrefs.GetInt(Key(id, "Score")) };
		}

		// Keeps the better score.
		public void SetLeaderBoard(int id, int score) {
			if (score > PlayerPrefs.GetInt(Key(id, "Score"))) {
				PlayerPrefs.SetInt(Key(id, "Score"), score);
			}
		}

		// There is no view to open: the active boards are written to the log.
		public void OpenGamersView() {
			foreach (int id in active) {
				LeaderBoard board = GetLeaderBoard(id);
				Debug.Log(board.Name + ": best " + board.Score + ", play count " + PlayerPrefs.GetInt(Key(id, "PlayCount")));
			}
		}
	}

	public readonly GamersService Gamers = new GamersService();

	// Nothing to connect to: the service is ready as it is.
	public AppCCloud On(API api) {
		return this;
	}

	public AppCCloud Start() {
		return this;
	}
}

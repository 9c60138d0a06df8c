/*
 * Runs one round of an endless mode: a four-second countdown, live score counting, a pause menu,
 * and a game-over screen that records a new best score. The score and the start, game-over and
 * scene-change flags are static, so other scripts can call addScore and endGame without a
 * reference, and Start resets them on every scene load. Update picks one branch per frame from
 * those flags and sets Time.timeScale to match, while OnGUI draws the buttons for the same states
 * and sets the flags that Update reads. The best score comes from the cloud leaderboard when it
 * has a name, otherwise from PlayerPrefs, and is written back to the same place.
 */
using UnityEngine;

public class EndlessGameManager : MonoBehaviour
{
    const int ldIdScore = 1572;
    const string PREF_TARGET_ENDLESS = "Target_Endless";//endlessmodescore

    int hiscore;
    bool isMenuOpen;
    public static int score = 0;
    private static bool isChangeScene;
    private static bool isGameover;
    private bool isScoreSaved;

    public GameObject objguiTextScore;
    public GameObject objguiTextHiscore;
    GUIText guiTextScore;
    GUIText guiTextHiscore;

    AppCCloud appCCloud;
    AppCCloud.LeaderBoard leaderBoard;

    public GameObject objguiTextCountDown;
    GUIText guiTextCountDown;
    /// <summary>
    /// Counts down from 4 before play starts, and between 1 and 0 it also serves as the alpha of
    /// the countdown text.
    /// </summary>
    float timer;
    /// <summary>
    /// Stays false during the countdown, and addScore and endGame ignore play until it turns true.
    /// </summary>
    public static bool isStart;

    void Awake() 
    {
        appCCloud = new AppCCloud().
            On(AppCCloud.API.LEADERBOARD).
            Start();
    }
    // Use this for initialization
    void Start()
    {
        // Static fields keep their values across scene loads, so each load resets them here;
        // without this a Retry would begin already over or with the old score.
        score = 0;
        timer = 4;
        isGameover = false;
        isChangeScene = false;
        isMenuOpen = false;
        isScoreSaved = false;
        isStart = false;

        guiTextScore = objguiTextScore.GetComponent<GUIText>();
        guiTextHiscore = objguiTextHiscore.GetComponent<GUIText>();

        guiTextCountDown = objguiTextCountDown.GetComponent<GUIText>();

        appCCloud.Gamers.setActiveLeaderBoards(new int[] { ldIdScore });
        appCCloud.Gamers.IncPlayCount();
        leaderBoard = appCCloud.Gamers.GetLeaderBoard(ldIdScore);
        // A leaderboard with an empty name counts as unavailable, and the local PlayerPrefs value
        // is used instead; GetInt gives 0 when the key was never set.
        if (leaderBoard != null
          && leaderBoard.Name != string.Empty)
        {
            hiscore = leaderBoard.Score;
        }
        else
        {
            hiscore = PlayerPrefs.GetInt(PREF_TARGET_ENDLESS);
        }

        guiTextHiscore.text = "HISCORE : " + hiscore;
        guiTextScore.text = "SCORE : " + score;

        guiTextCountDown.fontSize = Screen.height / 3;
        guiTextCountDown.text = (int)timer + "";

        Sound.StopBgm();

        Sound.LoadSe("cheer", "cheer");
        Sound.LoadSe("whistle", "whistle");

        Sound.LoadSe("select1", "select1");
        Sound.LoadSe("select2", "select2");

        Sound.LoadSe("pi", "pi");
        Sound.LoadSe("piin", "piin");

        Sound.LoadBgm("maguma", "maguma");
        Sound.PlayBgm("maguma");
    }

    // Update is called once per frame
    void Update()
    {
        // Timer starts at 4 with the text showing "4"; the shown integer falls to 3 and then 2,
        // and each change plays "pi"; once the timer reaches 1 the text becomes GO and play
        // begins.
        if (isStart == false)
        {
            timer -= Time.deltaTime;

            string oldTimerStr = guiTextCountDown.text;

            guiTextCountDown.text = (int)timer + "";

            if (timer <= 1)
            {
                guiTextCountDown.text = "GO";
                Sound.PlaySe("piin");
                isStart = true;
            }
            else if (oldTimerStr != guiTextCountDown.text)
            {
                Sound.PlaySe("pi");
            }
        }
        else if (isMenuOpen && !isGameover)
        {
            // Scale zero also stops FlyingDiscCreater from spawning; the final branch restores
            // scale 1 on the first frame after the menu closes.
            Time.timeScale = 0;
        }
        else if (isGameover && isChangeScene == false)
        {
            objguiTextHiscore.transform.position = new Vector3(0.5f, 0.85f, 1);
            guiTextHiscore.anchor = TextAnchor.UpperCenter;
            guiTextHiscore.fontSize = Screen.height / 9;
            guiTextHiscore.text = "GAME OVER";

            objguiTextScore.transform.position = new Vector3(0.5f, 0.7f, 1);
            guiTextScore.anchor = TextAnchor.UpperCenter;
            guiTextScore.fontSize = Screen.height / 9;

            // This branch runs on every frame of the game-over screen, so isScoreSaved makes the
            // save and the cheer happen only once.
            if (score > hiscore)
            {
                guiTextScore.text = "HISCORE! : " + score;
                if (isScoreSaved == false)
                {
                    if (leaderBoard != null
                     && leaderBoard.Name != string.Empty)
                    {
                        // The record goes back to the same store it was read from in Start.
                        appCCloud.Gamers.SetLeaderBoard(ldIdScore, score);
                    }
                    else
                    {
                        PlayerPrefs.SetInt(PREF_TARGET_ENDLESS, score);
                        PlayerPrefs.Save();
                    }
                    Sound.PlaySe("cheer", 3, 0.8f);
                    isScoreSaved = true;
                }
            }
            else
            {
                guiTextScore.text = "SCORE : " + score;
            }

            Time.timeScale = 0;
        }
        else if(isGameover && isChangeScene == true)
        {
            // FadeManager advances its fade with Time.deltaTime, which stays 0 at scale 0, so the
            // scale is restored as soon as a scene change starts.
            Time.timeScale = 1;
        }
        else
        {
            // After GO the timer keeps dropping from 1 toward 0 and is used directly as alpha, so
            // the text fades over about one second before its object is destroyed.
            if(0 <= timer && timer <= 1)
            {
                timer -= Time.deltaTime;
                guiTextCountDown.color = new Color(guiTextCountDown.color.r, guiTextCountDown.color.g, guiTextCountDown.color.b, timer);
            }
            if (timer <= 0)
            {
                timer -= Time.deltaTime;
                Destroy(objguiTextCountDown);
            }

            Time.timeScale = 1;
            guiTextHiscore.text = "HISCORE : " + hiscore;
            guiTextScore.text = "SCORE : " + score;
        }
    }

    public static void addScore()
    {
        if (isStart && !isGameover) score++;
    }

    public static void addScore(int num)
    {
        if (isStart && !isGameover) score += num;
    }
    public static int getScore() { return score; }

    /// <summary>
    /// Before the countdown ends the object is only removed; after it, the first call ends the
    /// round and plays the whistle, and calls during a scene change do nothing.
    /// </summary>
    public static void endGame(GameObject gameObject)
    {
        if (isStart == false)
        {
            Destroy(gameObject);
        }
        else if(isChangeScene == false)
        {
            isGameover = true;
            Destroy(gameObject);
            Sound.PlaySe("whistle", 2, 1.0f);
        }
    }

    void OnGUI()
    {
        if (!isMenuOpen && !isGameover)
        {
            // The button fills the top-right eighth of the screen, the same area that
            // FlyingDiscCreater leaves out of its click handling.
            float buttonWidth = Screen.width / 8;
            float buttonHeight = Screen.height / 8;

            GUIStyle menuButtonStyle = GUI.skin.GetStyle("button");
            // GetStyle returns the skin's shared button style, so this font size applies to every
            // button drawn with that style.
            menuButtonStyle.fontSize = (int)(buttonHeight / 3);

            if (GUI.Button(new Rect(Screen.width - buttonWidth, 0, buttonWidth, buttonHeight), "Menu\nメニュー"))
            {
                isMenuOpen = true;
                Sound.PlaySe("select1");
            }
        }
        else if (isMenuOpen && !isGameover)
        {
            float buttonWidth = Screen.width / 3;
            float buttonHeight = Screen.height / 7;

            GUIStyle buttonStyle = GUI.skin.GetStyle("button");
            buttonStyle.fontSize = (int)(buttonHeight / 3);

            // Rows are buttonHeight apart; with the post-increments and the extra increments the
            // three buttons land on rows 1, 3 and 5, leaving an empty row between each pair.
            int i = 0;

            if (GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, buttonHeight + i++ * buttonHeight, buttonWidth, buttonHeight), "Back to the Game\nゲームに戻る"))
            {
                isMenuOpen = false;
                Sound.PlaySe("select1");
            }

            i++;


            if (GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, buttonHeight + i++ * buttonHeight, buttonWidth, buttonHeight), "Retry\nリトライ"))
            {
                isMenuOpen = false;
                isChangeScene = true;
                Sound.PlaySe("select2");

                string level = Application.loadedLevelName;
                SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel(level, 0.5f);
            }

            i++;

            if (GUI.Button(new Rect(Screen.width / 2 - buttonWidth / 2, buttonHeight + i++ * buttonHeight, buttonWidth, buttonHeight), "Back to the Title\nタイトルに戻る"))
            {
                isMenuOpen = false;
                isChangeScene = true;
                Sound.PlaySe("select2");
                SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Title", 0.5f);
            }
        }
        else if (isGameover)
        {
            float buttonWidth = Screen.width / 3;
            float buttonHeight = Screen.height / 9;

            GUIStyle buttonStyle = GUI.skin.GetStyle("button");
            buttonStyle.fontSize = (int)(buttonHeight / 3);

            // Retry and Title sit in the left quarter column at rows 5 and 7, and Leader Board
            // shares row 5 in the right column because Retry does not increment i.
            int i = 4;

            if (GUI.Button(new Rect(Screen.width / 4 - buttonWidth / 2, buttonHeight + i * buttonHeight, buttonWidth, buttonHeight), "Retry\nリトライ"))
            {
                isChangeScene = true;
                Sound.PlaySe("select2");
                string level = Application.loadedLevelName;
                SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel(level, 0.5f);

            }
            if (GUI.Button(new Rect(Screen.width / 4 * 3 - buttonWidth / 2, buttonHeight + i++ * buttonHeight, buttonWidth, buttonHeight), "Leader Board\nランキング"))
            {
                Sound.PlaySe("select1");
                appCCloud.Gamers.OpenGamersView();
            }
            i++;
            if (GUI.Button(new Rect(Screen.width / 4 - buttonWidth / 2, buttonHeight + i++ * buttonHeight, buttonWidth, buttonHeight), "Back to the Title\nタイトルに戻る"))
            {
                isChangeScene = true;
                Sound.PlaySe("select2");
                SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Title", 0.5f);

            }
        }
    }
}

/*
 * Keeps one persistent instance that changes scenes behind a black overlay: the screen darkens
 * over interval seconds, the scene loads, and it brightens again over the same time. OnGUI draws
 * the overlay only while isFading is set, using the fadeAlpha that the TransScene coroutine
 * updates each frame.
 */
using UnityEngine;
using System.Collections;

public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
    private Texture2D blackTexture;
    private float fadeAlpha = 0;
    private bool isFading = false;
    private bool isFadingOut = false;

    public void Awake()
    {
        /* このクラスのインスタンスが他に存在している場合は、自分自身を消す */
        if (this != Instance)
        {
            Destroy(this);
            return;
        }
        DontDestroyOnLoad(this.gameObject);

        // GUI.color is black when this is drawn, so the overlay shows as black at opacity
        // fadeAlpha.
        blackTexture = new Texture2D(32, 32, TextureFormat.RGB24, false);
        blackTexture.ReadPixels(new Rect(0, 0, 32, 32), 0, 0, false);
        blackTexture.SetPixel(0, 0, Color.white);
        blackTexture.Apply();
    }

    public void OnGUI()
    {
        if (!isFading)
        {
            return;
        }

        GUI.color = new Color(0, 0, 0, fadeAlpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
    }

    public void LoadLevel(string scene, float interval)
    {
        /* 暗くしている途中なら、重ねてシーンを切り替えない */
        if (isFadingOut)
        {
            return;
        }
        StartCoroutine(TransScene(scene, interval));
    }

    private IEnumerator TransScene(string scene, float interval)
    {
        isFading = true;
        isFadingOut = true;
        float time = 0;
        // With an interval of 0.5, at time 0.25 the alpha is 0.5; time grows by scaled deltaTime,
        // so the loop stalls while timeScale is 0.
        while (time <= interval)
        {
            /* 徐々に暗くする */
            fadeAlpha = Mathf.Lerp(0f, 1f, time / interval);
            time += Time.deltaTime;
            yield return 0;
        }
        /* シーン切替 */
        Application.LoadLevel(scene);
        // Cleared after the load so that a new LoadLevel is accepted during the fade-in.
        isFadingOut = false;

        time = 0;
        while (time <= interval)
        {
            /* 徐々に明るくする */
            fadeAlpha = Mathf.Lerp(1f, 0f, time / interval);
            time += Time.deltaTime;
            yield return 0;
        }
        isFading = false;
    }
}

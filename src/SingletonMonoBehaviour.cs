/*
 * Gives a scene-wide script one shared lookup, caching the first live object of type T found.
 */
using UnityEngine;

/// <summary>
/// シーンに一つだけ置くMonoBehaviourの基底クラス
/// Instanceはシーンから探したものを覚えておき、二つ目以降はそれと比べて消せるようにする
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            /* まだ無いか、消されていたらシーンから探す */
            if (instance == null)
            {
                // Searches again once the cached one is destroyed, as that compares equal to null;
                // stays null while none is live.
                instance = (T)FindObjectOfType(typeof(T));
            }
            return instance;
        }
    }
}

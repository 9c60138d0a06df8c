/*
 * Spawns a flying disc on each left click while the game is not paused, ignoring clicks in the
 * top-right corner where the Menu button sits.
 */
using UnityEngine;


public class FlyingDiscCreater : MonoBehaviour
{
    public Transform flyingDisc;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
        if (Time.timeScale != 0)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Mouse y counts from the bottom, so this box is the top-right eighth, matching
                // the Menu button rect.
                if (!(Input.mousePosition.x > Screen.width - Screen.width / 8 && Input.mousePosition.y > Screen.height - Screen.height / 8))
                {
                    Instantiate(flyingDisc);
                }
            }
        }
    }
}

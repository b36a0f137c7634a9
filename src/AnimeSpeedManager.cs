/*
 * Holding Z, X or C sets Time.timeScale to 5, 0.2 or 0 (pause), checked in that order so Z wins
 * over the others; releasing the keys leaves the last scale in place. V loads the scene named in
 * sceneName.
 */
using UnityEngine;

public class AnimeSpeedManager : MonoBehaviour
{

    public string sceneName = string.Empty;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Z))
        {
            if (Time.timeScale != 5.0f)
            {
                Time.timeScale = 5.0f;
            }
        }
        else if (Input.GetKey(KeyCode.X))
        {
            if (Time.timeScale != 0.2f)
            {
                Time.timeScale = 0.2f;
            }
        }
        else if (Input.GetKey(KeyCode.C))
        {
            //ポーズ状態
            if (Time.timeScale != 0.0f)
            {
                Time.timeScale = 0.0f;
            }
        }

        if (Input.GetKeyDown(KeyCode.V))
        {
            Application.LoadLevel(sceneName);
        }
    }
}

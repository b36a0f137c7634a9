/*
 * Mirrors animeFlag, truncated to int (2.7 becomes 2), into the Animator parameter IntAnimeFlag,
 * writing only when the truncated value changes; since oldAnimeFlag starts at 0, a value of 0 is
 * never sent first.
 */
using UnityEngine;

public class AnimeFlagManager : MonoBehaviour
{
    public float animeFlag;

    private int oldAnimeFlag = 0;

    // Update is called once per frame
    void Update()
    {
        //animeFlag=[FlagDebugUI]で指定した値を押したAnimeFlagに切り替える
        if (oldAnimeFlag != (int)animeFlag)
        {

            Debug.Log(animeFlag);
            ChangeAnimeFlag((int)animeFlag);

            oldAnimeFlag = (int)animeFlag;
        }

    }

    //指定したAnimatorのAnimeFlagをintAnimeFlagに切り替える
    private void ChangeAnimeFlag(int changeAnimeFlag)
    {
        Debug.Log(changeAnimeFlag);

        GetComponent<Animator>().SetInteger("IntAnimeFlag", changeAnimeFlag);
    }
}

/*
 * Pressing A restarts a named animation state at normalizedTime and, when a clip is set, plays
 * that clip from the matching point so sound and motion line up. The AudioSource is looked up
 * again on each press.
 */
using UnityEngine;

public class AnimeSoundJump : MonoBehaviour
{

    //サウンド,オーディオソースコンポーネント用
    public AudioClip audioClip;
    public float normalizedTime;
    public string animeName;

    AudioSource audioSource;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.A))
        {
            if (audioClip != null)
            {
                //時間
                float length = audioClip.length;
                //再生時間
                float time = length * normalizedTime;

                audioSource = this.gameObject.GetComponent<AudioSource>();

                //サウンドをセット
                audioSource.clip = audioClip;

                //(あるアニメーションの)指定した時間に合わせる(タイミング調整)
                audioSource.time = time;

                //サウンド再生
                audioSource.Play();
            }

            //アニメ再生
            GetComponent<Animator>().Play(animeName, -1, normalizedTime);

        }



    }
}

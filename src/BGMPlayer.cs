/*
 * Update restarts the BGM AudioSource whenever it stops while flag is true, and copies
 * Status.SaveVolume to it each frame until SetVolume sets flag1, which freezes that per-frame
 * sync.
 */
using UnityEngine;

public class BGMPlayer: MonoBehaviour
{
    [SerializeField]
    AudioSource bgm;   //BGM再生用AudioSource
    public bool flag = true;
    public bool flag1 = false;

    // 再生ストップ
    public void BGMStop()
    {
        // flag false keeps Update from starting it again next frame.
        flag = false;
        bgm.Stop();
    }

    public void SetVolume(float volume)
    {
        flag1 = true;
        // The volume is reduced from the saved level, not set directly: SaveVolume 0.8 with volume
        // 0.3 gives 0.5.
        bgm.volume = Status.SaveVolume - volume;
    }
    void Start()
    {

    }


    void Update()
    {
        if (!flag1)
        {
            bgm.volume = Status.SaveVolume;
        }
        if (flag && !bgm.isPlaying)
        {
            bgm.Play();
        }
    }
}

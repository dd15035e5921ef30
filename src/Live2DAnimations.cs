/*
 * Plays a Live2D model's motions in step with the dialogue run by LoadText, and owns the scene's
 * background music volume. Each frame, Update copies LoadText's motionflag into the static
 * NowMotion. When triggerSet is true it plays the matching clip from cv01 to cv05 once, then
 * raises the Animator's "idle" bool near the clip's end. LoadText raises triggerSet on each new
 * line and reads NowMotion to stop clicks after the last motion. After AnimationEnd sets Endflag,
 * the end countdown stops the music, shows the GIF overlay for about three seconds' worth of
 * frames, and loads "MainScene".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Live2DAnimations : MonoBehaviour
{
    [SerializeField] RuntimeAnimatorController animec;
    public bool triggerSet = true;
    bool Init = true;
    /// <summary>
    /// Static, so LoadText gates its click handling on this value by class name.
    /// </summary>
    public static int NowMotion = 0;
    Animator animator;


    int TextCount1;

    LoadText loadtext;


    //リセットトリガー
    public bool Resettrigger = false;

    //シーン移動用のカウント
    int Count = 0;

    //アニメーション再生後にtrueになる
    bool Endflag = false;

    BGMPlayer bgmplayer;
    GifPlayer gifplayer;

    // Start is called before the first frame update
    void Start()
    {

        
    }
    /// <summary>
    /// Re-finding the component on every call keeps NowMotion equal to LoadText's current line
    /// index.
    /// </summary>
    void GetMotionflag()
    {
        //オブジェクトの情報取得
        GameObject textGameObject = GameObject.Find("GameObject");
        loadtext = textGameObject.GetComponent<LoadText>();

        NowMotion = loadtext.motionflag;
        TextCount1 = loadtext.TextCount;

    }

    void triggerReset()
    {
        animator.SetTrigger("Reset");
        Resettrigger = false;
    }

    /// <summary>
    /// Resets the "idle" bool that IdleTrue set for the previous clip before jumping to the named
    /// state.
    /// </summary>
    void AnimPrev(string Name)
    {

        animator.SetBool("idle", false);
        animator.Play(Name);

    }

    void IdleTrue(string Name)
    {
        // Idle is set only while the named clip is current on layer 0 and at least 98% through one
        // play.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName(Name))
        {
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.98f)
            {
                animator.SetBool("idle", true);

            }
        }
    }

    void AnimationEnd()
    {

        Endflag = true;

    }

    void EndSceneUpdate()
    {
        // Count is still 0 only on the first end frame, so the music is stopped once.
        if(Count == 0)
        {
            bgmplayer.flag = false;
            bgmplayer.BGMStop();
        }

        Count++;
        // Count is incremented first, so Preview is set on frames 1 to 178, and frame 180 resets
        // Count and loads "MainScene".
        if (Count <= 178)
        {
            gifplayer.Preview = true;
        }
        if (Count == 180)
        {

            Count = 0;
            SceneManager.LoadScene("MainScene");

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Init == true)
        {
            animator = this.GetComponent<Animator>();
            animator.runtimeAnimatorController = animec;

            GameObject gif = GameObject.Find("RawImage");
            gifplayer = gif.GetComponent<GifPlayer>();

            // Volume 0.3 is applied once, when the first frame runs.
            GameObject SettingObject = GameObject.Find("AudioSource");
            bgmplayer = SettingObject.GetComponent<BGMPlayer>();
            bgmplayer.SetVolume(0.3f);


            
            Init = false;
        }

        GetMotionflag();



        if (Endflag == false)
        {

            // Unlike the other scenes, five motions exist here (0 to 4); each case plays once per
            // line via triggerSet, then keeps checking for the idle point.
            switch (NowMotion)
            {
                case 0:
                    if (triggerSet == true)
                    {
                        AnimPrev("cv01");

                        triggerSet = false;
                    }
                    IdleTrue("cv01");
                    break;
                case 1:
                    if (triggerSet == true)
                    {
                        AnimPrev("cv02");

                        triggerSet = false;
                    }
                    IdleTrue("cv02");
                    break;
                case 2:
                    if (triggerSet == true)
                    {
                        AnimPrev("cv03");
                        triggerSet = false;

                    }
                    IdleTrue("cv03");
                    break;
                case 3:
                    if (triggerSet == true)
                    {
                        AnimPrev("cv04");
                        triggerSet = false;
                    }
                    IdleTrue("cv04");
                    break;
                case 4:
                    if (triggerSet == true)
                    {
                        AnimPrev("cv05");
                        triggerSet = false;
                    }
                    IdleTrue("cv05");
                    break;
            }

            if (Resettrigger == true)
            {
                triggerReset();
                return;
            }
        }
        else
        {
            EndSceneUpdate();
        }
    }
}

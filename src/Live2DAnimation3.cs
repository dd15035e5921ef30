/*
 * Plays a Live2D model's motions in step with the dialogue run by LoadText3. Each frame, Update
 * copies LoadText3's motionflag into the static NowMotion. When triggerSet is true it plays the
 * matching clip once, then raises the Animator's "idle" bool near the clip's end. LoadText3 raises
 * triggerSet again on each new line and reads NowMotion to gate clicks. After AnimationEnd sets
 * Endflag, only the end countdown runs: it shows the GIF overlay and then loads "ClearScene3".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Live2DAnimation3 : MonoBehaviour
{
    [SerializeField] RuntimeAnimatorController animec;
    public bool triggerSet = true;
    bool Init = true;
    /// <summary>
    /// Static and read by LoadText3 by class name; it holds the motionflag copied in the latest
    /// frame.
    /// </summary>
    public static int NowMotion = 0;
    Animator animator;


    int TextCount1;

    LoadText3 loadtext3;


    //リセットトリガー
    public bool Resettrigger = false;

    //シーン移動用のカウント
    int Count = 0;

    //アニメーション再生後にtrueになる
    bool Endflag = false;


    GifPlayer gifplayer;

    // Start is called before the first frame update
    void Start()
    {


    }
    /// <summary>
    /// The lookup is repeated on every call, so NowMotion always tracks LoadText3's current line
    /// index.
    /// </summary>
    void GetMotionflag()
    {
        //オブジェクトの情報取得
        GameObject textGameObject = GameObject.Find("GameObject");
        loadtext3 = textGameObject.GetComponent<LoadText3>();

        NowMotion = loadtext3.motionflag;
        TextCount1 = loadtext3.TextCount;


    }

    void triggerReset()
    {
        animator.SetTrigger("Reset");
        Resettrigger = false;
    }



    /// <summary>
    /// Clears the "idle" bool left by IdleTrue for the previous clip, then jumps directly to the
    /// named state.
    /// </summary>
    void AnimPrev(string Name)
    {

        animator.SetBool("idle", false);
        animator.Play(Name);

    }

    void IdleTrue(string Name)
    {
        // The state name is checked first so that only the named clip, running on layer 0, can set
        // idle; 0.98 is just before one full play ends.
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
        // Count rises before the checks, so Preview is set on frames 1 to 298, and frame 300
        // resets Count and loads the scene.
        Count++;
        if (Count <= 298)
        {
            gifplayer.Preview = true;
        }
        if (Count == 300)
        {

            Count = 0;
            SceneManager.LoadScene("ClearScene3");

        }
    }

    // Update is called once per frame
    void Update()
    {
        // First frame only: binds the Animator, assigns the serialized controller and finds the
        // GifPlayer on "RawImage".
        if (Init == true)
        {
            animator = this.GetComponent<Animator>();
            animator.runtimeAnimatorController = animec;

            GameObject gif = GameObject.Find("RawImage");
            gifplayer = gif.GetComponent<GifPlayer>();


            Init = false;
        }

        GetMotionflag();



        if (Endflag == false)
        {

            // triggerSet means AnimPrev fires once per line, while IdleTrue runs every frame;
            // values outside 0 to 3 play nothing.
            switch (NowMotion)
            {
                case 0:
                    if (triggerSet == true)
                    {
                        AnimPrev("cv06");

                        triggerSet = false;
                    }
                    IdleTrue("cv06");
                    break;
                case 1:
                    if (triggerSet == true)
                    {
                        AnimPrev("cv11");

                        triggerSet = false;
                    }
                    IdleTrue("cv11");
                    break;
                case 2:
                    if (triggerSet == true)
                    {
                        AnimPrev("cv12");
                        triggerSet = false;

                    }
                    IdleTrue("cv12");
                    break;
                case 3:
                    if (triggerSet == true)
                    {
                        AnimPrev("cv13");
                        triggerSet = false;
                    }
                    IdleTrue("cv13");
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

/*
 * Plays model motions on this object's Animator from the motion number that LoadText1 on
 * GameObject exposes. Update reads that number every frame, starts the matching state cv06 to cv10
 * once per triggerSet, and sets the idle bool when the motion is 98 percent done. Once
 * AnimationEnd sets Endflag, motions stop and EndSceneUpdate plays the GIF and after 180 frames
 * loads TitleScene. In a normal run it first resets progress, saves, and marks clearflag1; when
 * started from the end list (Status.Viewflag) it only clears that flag.
 */
using UnityEngine;

public class Live2DAnimation1 : MonoBehaviour
{
    //モーションの格納用変数
    [SerializeField] RuntimeAnimatorController animec;   

    //順に実行するモーションの数値
    public static int NowMotion;    

    //初回処理
    private bool Init=true; 

    //アニメータの格納用変数
    private Animator animator;

    //LoadText1の取得
    private int TextCount1;             
    private LoadText1 loadtext1;

    //モーション切り替えステートへの移動判定
    public bool Resettrigger=false;

    //エンドシーン再生用カウント
    private int Count;

    //エンドシーン再生判定                              
    private bool Endflag=false;                      

    //モーション再生開始フラグ
    public bool triggerSet=true;

    //gifの取得用
    private GifPlayer gifplayer;
    private GifPlayer gifplayer2;

    //ステータスの取得用
    private Status status;

    void Start()
    {
        
    }

    //現在のモーションを取得するのに使う
    private void GetMotionflag()           
    {   
        //GameObjectの中のLoadText1を取得          
        GameObject DataObject = GameObject.Find("GameObject");
        // Looked up again every frame, so NowMotion and TextCount1 always follow LoadText1's
        // current values.
        loadtext1 = DataObject.GetComponent<LoadText1>();

        //モーションフラグを格納
        NowMotion = loadtext1.motionflag;               
        
        TextCount1=loadtext1.TextCount;
    }

    //モーション切り替えステートに移動する 
    private void triggerReset()
    {
        // Resettrigger is set from outside; this fires the Reset trigger once and lowers the
        // request.
        animator.SetTrigger("Reset");
        Resettrigger=false;
    }

    //現在モーションを停止し、対象モーションへ移動する
    private void AnimPrev(string Name)
    {
        //idleステートから抜ける 
        animator.SetBool("idle",false);        

        //次に再生するアニメーションの名称を引数に取る
        animator.Play(Name);

    }

    //停止モーション
    private void IdleTrue(string Name)
    {
        //指定アニメーションであるかの確認
        if(animator.GetCurrentAnimatorStateInfo(0).IsName(Name)) 
        {
            //モーションが終わりに近づいたら
            if(animator.GetCurrentAnimatorStateInfo(0).normalizedTime>=0.98f) 
            {   
                //idleステートへ遷移 
                animator.SetBool("idle",true);          
            }
        }
    }

    /// <summary>
    /// Takes no callers in code: the animation event at the end of the last motion calls it.
    /// </summary>
    private void AnimationEnd()                      
    {
        Endflag=true;
         
    }

    private void EndSceneUpdate()
    {
        // Frames 1 to 178 keep the GIF on, and the 180th call loads the title.
        Count++;
        
        //遷移する前にgifを描画
        if(Count<=178)
        {
            gifplayer.Preview=true;
        }

        //タイトルに戻ってくるまでをリセットカウントとしている
        if(Count==180)                          
        {
            Count=0;

            //タイトルから始める用にするための初期化
            //新規作成した際の初期化
            if(Status.Viewflag==false)
            {
                // Runs only in a normal playthrough. It clears progress, saves the current day,
                // level, money, item count and slider into the Save fields, then stores clearflag1
                // through ClearSave.
                Status.NowProgress1=0;
                Status.Startflag=false;
                Status.Clicflag=false;
                status.Reset();
                
                //HP等を初期化
                Status.saveflag=false;
                status.SettingSave2();

                Status.SaveDay=Status.NowDay;
                Status.SaveLevel=Status.SettingSaveData1;
                Status.SaveMoney=Status.SettingSaveData2;
                Status.SaveHPitem=Status.NowHPitem;
                Status.SaveSliderValue=Status.SettingSaveData3;
                status.Save();

                //次の部屋から始められるようにクリアデータを保存
                Status.clearflag1=true;
                status.ClearSave();
            }

            //エンドリストから再生した時の処理 
            if(Status.Viewflag==true)
            {
                // A replay from the end list changes no saved progress.
                Status.Viewflag=false;
            }

            //タイトルに移動
            UnityEngine.SceneManagement.SceneManager.LoadScene("TitleScene");
        }
    }
    void Update()
    {
        //gameobjectのアニメーターに格納
        if(Init)                                
        {
            // Setup waits for the first Update, since Start is empty.
            animator=GetComponent<Animator>();
            animator.runtimeAnimatorController=animec;

            //gifの取得
            GameObject gif = GameObject.Find("RawImage");
            gifplayer=gif.GetComponent<GifPlayer>();
            GameObject gif2 = GameObject.Find("RawImage2");
            gifplayer2=gif2.GetComponent<GifPlayer>(); 

            //ステータスの取得
            GameObject DataObject2 = GameObject.Find("DataObject2");
            status=DataObject2.GetComponent<Status>();

            Init=false;
        }
        
        //ずっと次の画像を表示
        gifplayer2.Preview=true;
        
        //再生するモーション番号を取得してくる
        GetMotionflag();

        //終了モーションを流していないなら
        if(!Endflag)                      
        {
            // This file never sets triggerSet back to true, so each new motion starts only after
            // it is raised from outside. Numbers outside 0 to 4 start nothing.
            switch(NowMotion)
            {
                //猫目１
                case 0:
                    //対象モーションに移動
                    if(triggerSet)
                    {
                        AnimPrev("cv06");
                        triggerSet=false;
                    }
                    IdleTrue("cv06");
                break;
                //猫目２
                case 1:
                    if(triggerSet)
                    {
                        AnimPrev("cv07");
                        triggerSet=false;
                    }
                    IdleTrue("cv07");
                break;
                //猫目３
                case 2:
                    if(triggerSet)
                    {
                        AnimPrev("cv08");
                        triggerSet=false;
                    }
                    IdleTrue("cv08");
                break;
                //猫目止め
                case 3:
                    if(triggerSet)
                    {
                        AnimPrev("cv09");
                        triggerSet=false;
                    }
                    IdleTrue("cv09");
                break;
                //通常目
                case 4:
                    if(triggerSet)
                    {
                        AnimPrev("cv10");
                        triggerSet=false;
                    }
                    IdleTrue("cv10");
                break;
            }

            //モーションスタートステートに移動時にtriggerへ値を送る
            if(Resettrigger)
            {
                // Checked after the motion step, so a trigger request takes effect in the same
                // frame.
                triggerReset();
            }
        }

        else
        {
            EndSceneUpdate();
        }
    }
}

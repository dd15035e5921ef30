/*
 * Runs the stroking interaction with the Live2D model on this object and the closing screens that
 * follow it. Update catches a press on the colliders named Square1 or Square2 and measures the
 * drag from the press point into MoveX and MoveY. MouseUpdate keeps mousedrag1 true only while the
 * cursor goes on moving. LateUpdate then overrides model parameters from Overflag and counts
 * stroke time into HPTime and Status.NowSetTime, which HPber and Favorability read every frame.
 * When HPber sets HPflag, EndUpdate steps through the closing sprites, and SetSceneUpdate stops
 * the music, saves the slider and loads MainScene after 180 frames. Setup runs lazily from Update
 * through Resetflag, since Start is empty.
 */
using UnityEngine;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework;
using UnityEngine.UI;

public class Comunication : MonoBehaviour
{
    //ゲーム内オブジェクトの格納
    [SerializeField] GameObject object1;     
    [SerializeField] GameObject object2;     
    [SerializeField] GameObject object3;     
    [SerializeField] GameObject object4;     
    [SerializeField] GameObject object5;        
    [SerializeField] GameObject Object2;     
    [SerializeField] GameObject Object3; 

    //メインカメラの格納
    [SerializeField] Camera _camera;

    //タッチした瞬間のマウスの座標格納用     
    private float GetX;
    /// <summary>
    /// GetX and GetY hold the cursor position from the first frame of a press on a part; GetMove1
    /// and GetMove2 measure the drag from this point.
    /// </summary>
    private float GetY;

    //撫で動作の取得
    private float MoveX;            
    /// <summary>
    /// MoveX and MoveY are drag offsets in pixels divided by 50 and clamped to -0.99..0.99. On
    /// release only MoveX is zeroed.
    /// </summary>
    private float MoveY;

    /// <summary>
    /// Selects what LateUpdate animates this frame: 1 for the Square1 part, 2 for the Square2 part,
    /// 0 for nothing. TimeUpdate also picks its time increment from it.
    /// </summary>
    private int Overflag;
    
    //Live2Dモデルの取得用
    private CubismModel cubismmodel;

    //Live2Dモデルのパラメータの取得用
    private CubismParameter headnadeTrue;
    private CubismParameter headnade;
    private CubismParameter FavoraParam;
    private CubismParameter FavoraParam2;
    private CubismParameter Busthand1;
    private CubismParameter Busthand2;
    private CubismParameter Bustnade1;
    private CubismParameter Bustnade2;

    //ゲーム内オブジェクトの格納用
    private GameObject Object1;     

    //頭部タッチのカウンター
    private int count=0;
    /// <summary>
    /// count rises once per frame of a moving head stroke and rolls over after 31 frames, each time
    /// adding one to count2. count2 is cleared on release, and once it passes 30 it turns on
    /// Favoraflag. So roughly 31 × 31 = 961 moving frames within one press start the blush.
    /// </summary>
    private int count2=0;

    //好感度ゲージ増加フラグ
    private bool Favoraflag=false;

    //タッチされたオブジェクトの判別用
    private int Objectflag; 
    
    //経過時間格納用 
    private int TimeCounter;            
    /// <summary>
    /// Public step counter that HPber reads every frame and divides by 80 to drain its gauge. Reset
    /// sets it back to 0.
    /// </summary>
    public int HPTime;

    //ボタンを離したかの確認用
    private bool mouseflag;

    //最後に移動してから一定時間が過ぎてるかの判定用
    private bool mousedrag;                

    //撫でる動作ができているか
    public bool mousedrag1;                
    /// <summary>
    /// mousedrag and mousecounter pace MouseUpdate: one call stores Pos, and later calls compare
    /// the cursor with it.
    /// </summary>
    private int mousecounter;
    
    
    //スプライトレンダラーの格納
    private SpriteRenderer sr1;
    private SpriteRenderer sr2;
    private SpriteRenderer sr3;
    private SpriteRenderer sr4;
    private SpriteRenderer sr5;
    
    //エンドシーン再生用フラグ
    public int Endflag;
    /// <summary>
    /// Set when a healing item is used. While it is true, HPber skips its update. The Reset that
    /// runs on the next frame clears it.
    /// </summary>
    public bool HPReset;

    //場面の最後に行うシーン
    private bool SetScene=false;
    /// <summary>
    /// Frame counter for SetSceneUpdate, running from 0 to 179.
    /// </summary>
    private int SceneCount=0;

    //Canvasオブジェクトの取得用
    private Favorability fav;
    /// <summary>
    /// hpber comes from Canvas2 in ResetStart, and fav from Canvas1 in every Reset.
    /// </summary>
    private HPber hpber;

    //BGM再生用
    private BGMPlayer bgmplayer;
    
    //gifの取得用
    private GifPlayer gifplayer;
    
    //ステータスの取得用
    private Status status;

    // タッチイベントを検知した時の動作フラグ
    private bool Clicflag1;
    /// <summary>
    /// After a hit on Square1 or Square2 these stay true for the whole press, so the part keeps
    /// being tracked after the cursor leaves its collider; release clears them.
    /// </summary>
    private bool Clicflag2;

    //現在のマウス座標
    private float MouseX;
    private float MouseY;
    
    //タッチイベントを検知したときの処理
    string ClicEvent() 
    {   
        // Casts only on the frame the left button goes down. On a hit it returns the collider's
        // object name and turns on mouseflag. On any other frame, or on a miss, it returns a
        // single space, which matches no part name.
        if(Input.GetKey(KeyCode.Mouse0)&&Input.GetMouseButtonDown(0)) 
        {
            //ワールド座標でのカメラの位置情報からレイを作成
            Ray ray = _camera.ScreenPointToRay(Input.mousePosition);

            //作成したレイを飛ばしオブジェクトにあたれば停止
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction) ;

            //タッチした先にオブジェクトがあったら
            if(hit.collider) {   
                //当たったオブジェクトの情報を格納                       
                Object1=hit.collider.gameObject;        
                // mouseflag makes Update call MouseUpdate every frame until the button is
                // released.
                mouseflag=true;
                
                //当たったオブジェクトが何であるかを返す                                    
                return Object1.name;                     
            }
        }
        //タッチされていない時の初期値
        return  " ";          
    }

    //初回のみ処理
    public bool Resetflag = true;           
    /// <summary>
    /// Resetflag makes the next Update run Reset; EndUpdate sets it again after an item is used.
    /// Init limits ResetStart to the first such run.
    /// </summary>
    public bool Init = true;
    public bool Timeflag = true;

    //初期化処理 
    private void Reset()                     
    {
        // Reset uses hpber and sr1 to sr5, which ResetStart assigns, so Update always runs
        // ResetStart first. Reset returns the stroke state, the HP step count and the closing
        // screens to their start and hides all five sprites.
        Overflag=0;
        Objectflag=0;
        MoveX=0;            
        MoveY=0;  

        Pos = Vector3.zero;
        mousedrag=false;   
        mousedrag1=false;                     
        mouseflag=false;            
        mousecounter=0;
        HPTime=0;
        Endflag=0;

        HPReset=false;
        hpber.HPflag=false;
        
        // Setting flag true again lets new touches through and stops LateUpdate from zeroing the
        // model.
        flag=true;
        GameObject canvas = GameObject.Find("Canvas1");
        fav= canvas.GetComponent<Favorability>();

        sr1.color = new Color(sr1.color.r, sr1.color.g, sr1.color.b, 0); 
        sr2.color = new Color(sr2.color.r, sr2.color.g, sr2.color.b, 0); 
        sr3.color = new Color(sr3.color.r, sr3.color.g, sr3.color.b, 0); 
        sr4.color = new Color(sr4.color.r, sr4.color.g, sr4.color.b, 0);
        sr5.color = new Color(sr5.color.r, sr5.color.g, sr5.color.b, 0);
    }

    //アプリ実行後に一度のみ処理 
    private void ResetStart()   
    {
        
        // Parameters are taken by position in the model's parameter array, so a model with its
        // parameters in another order moves different ones.
        headnadeTrue = cubismmodel.Parameters[11];
        headnade = cubismmodel.Parameters[5];
        FavoraParam= cubismmodel.Parameters[6];
        FavoraParam2= cubismmodel.Parameters[3];
        Bustnade1 = cubismmodel.Parameters[7];
        Bustnade2 = cubismmodel.Parameters[8];
        
        Busthand1= cubismmodel.Parameters[12];
        Busthand2= cubismmodel.Parameters[13];

        // Caches each sprite renderer and hides it by setting alpha to 0 while keeping its colour.
        sr1 = object1.GetComponent<SpriteRenderer>();
        sr1.color = new Color(sr1.color.r, sr1.color.g, sr1.color.b, 0); 
        sr2 = object2.GetComponent<SpriteRenderer>();
        sr2.color = new Color(sr2.color.r, sr2.color.g, sr2.color.b, 0); 
        sr3 = object3.GetComponent<SpriteRenderer>();
        sr3.color = new Color(sr3.color.r, sr3.color.g, sr3.color.b, 0); 
        sr4 = object4.GetComponent<SpriteRenderer>();
        sr4.color = new Color(sr4.color.r, sr4.color.g, sr4.color.b, 0);
        sr5 = object5.GetComponent<SpriteRenderer>();
        sr5.color = new Color(sr5.color.r, sr5.color.g, sr5.color.b, 0);

        SetScene=false;
        SetSceneflag=true;
        SceneCount=0;
        
        //Canvasオブジェクトの取得
        GameObject canvas = GameObject.Find("Canvas2");
        hpber= canvas.GetComponent<HPber>();

        GameObject DataObject2 = GameObject.Find("DataObject2");
        status= DataObject2.GetComponent<Status>();

        GameObject gif = GameObject.Find("RawImage");
        gifplayer=gif.GetComponent<GifPlayer>();

        Status.Menuflag=false;
        Status.SaveVolume=0.5f;
    }
    
    
     
    //ドラッグ開始時の座標情報を格納
    private void SetPosition(float x, float y) 
    {
            GetX=x;
            GetY=y;
    } 
    
    //ドラッグ開始位置から現在のドラッグ位置までの距離を格納 
    private void GetMove1(float x) 
    {
            //撫でる動作の受け入れ可能な最大座標を割り出す
            MoveX=(GetX-x)/50;
            // Example: a press at x = 300 dragged to x = 250 gives (300 − 250) / 50 = 1.0, clamped
            // to 0.99. Dragged to x = 325 it gives −0.5, so dragging left makes MoveX positive.
            if(MoveX>0.99f)
            {
                MoveX=0.99f;
            }
            if(MoveX<=-0.99)
            {
                MoveX=-0.99f;
            }
    }

    //ドラッグ開始位置から現在のドラッグ位置までの縦横の距離を格納
    private void GetMove2(float x, float y)
    {
            //撫でる動作の受け入れ可能な最大座標を割り出す
            MoveX=(GetX-x)/50;
            // MoveY has the opposite sense to MoveX: screen y grows upward, so dragging 25 pixels
            // up gives +0.5.
            MoveY=-(GetY-y)/50;
            if(MoveX>0.99f)
            {
                MoveX=0.99f;
            }
            if(MoveX<=-0.99)
            {
                MoveX=-0.99f;
            }
            if(MoveY>0.99f)
            {
                MoveY=0.99f;
            }
            if(MoveY<=-0.99)
            {
                MoveY=-0.99f;
            }
    }

    //頭部を撫でる動作を実行したときのモーション
    private void HeadNadeNade()
    {
        
        // The head parameter follows the negated offset; with MoveX at 0.5, from a 25-pixel drag
        // left, it is set to −0.5.
        CubismBlendToValue(headnade,0-MoveX);
        //撫でている間カウント
        if(mousedrag1)
        {
            count++;
            if(count>30)
            {
                count=0;
                count2++;
            }
        }
    }

    //バストに対し横移動の動作を行ったときのモーション
    private void BustNadeNade()
    {
        CubismBlendToValue(Bustnade1, 0-MoveX);
        CubismBlendToValue(Bustnade2,MoveY);
        //表情の保持が目的
        CubismBlendToValue(FavoraParam2,0.8f);

    }

    //頭を撫でるとき頬を染める処理 
    private void Favora()
    {
        //頬を染めるモーションの式
        CubismBlendToValue(FavoraParam,1);
        CubismBlendToValue(FavoraParam2,0.5f);
    }
    //ゲージ上昇に必要な経過時間の計算
    private void TimeUpdate()
    {
        // Only frames judged as moving count. Every 11th such frame (TimeCounter passes 10) adds
        // one to HPTime and adds to Status.NowSetTime, which Favorability divides into its slider.
        // Part 2 adds 5 instead of 1, and any clear flag adds one more. Example: 110 moving frames
        // on part 2 with no clears give HPTime 10 and NowSetTime 50.
        if(mousedrag1)
        {
            TimeCounter++;
            //一定フレームごとに処理
            if(TimeCounter>10)
            {
                TimeCounter=0;
                HPTime++;
                if(Overflag==1)
                {
                    if(Status.clearflag1||Status.clearflag2||Status.clearflag3)
                    {
                        Status.NowSetTime+=2;
                    }
                    else
                    {
                        Status.NowSetTime+=1;
                    }
                    
                }
                //撫でる場所によって経過時間に与える計算結果を変更
                if(Overflag==2)
                {
                    if(Status.clearflag1||Status.clearflag2||Status.clearflag3)
                    {
                        Status.NowSetTime+=6;
                    }
                    else
                    {
                        Status.NowSetTime+=5;
                    }
                    
                }
                
            }
        }
    }
    
    //撫でる動作が妥当なものか判定 
    private void MouseUpdate()                  
    {
        
        
        //動作が一定時間していないか 
        if(mousecounter==1&&mousedrag==true) 
        {
            //判定時に今の座標と前の座標が同じなら 
            if(Pos==Input.mousePosition)  
            {
                // One sampled frame without movement ends the stroke. mousedrag1 drops, which
                // stops TimeUpdate, the head counter, HPber and Favorability. Clearing mousedrag
                // and mousecounter makes the next call store a fresh Pos before comparing again.
                mousedrag1=false;
                mousedrag=false;
                mousecounter=0;
            }
            //座標が違うなら行動している
            // The position is kept, so the next frame compares against this one.
            else
            {
                mousedrag1=true;
                Pos = Input.mousePosition;
            }
        }

        //座標格納
        if(mousedrag==false)                    
        {
            
            // On the first call of a press, Pos is stored but not compared. The comparison above
            // runs only after an earlier call has set mousecounter to 1.
            Pos = Input.mousePosition;
            mousedrag=true;
        }

        //次座標格納するまでの時間
        if(mousecounter==0)                    
        {
            mousecounter=1;
        }
    }
    /// <summary>
    /// Update calls this only while hpber.HPflag is set and SetScene is false. On those frames
    /// Update also sets flag false, which blocks new touches and zeroes the model in LateUpdate.
    /// </summary>
    private void EndUpdate()
    {
        //表示の1枚目
        if(Endflag==0)                        
        {
            //ここからずっと表示
            sr1.color = new Color(sr1.color.r, sr1.color.g, sr1.color.b, 1f);
            // Cleared every frame on this screen so that HPber and Favorability, which read
            // mousedrag1, stop moving their gauges.
            mousedrag1=false;
            // Clicking the first closing screen goes to the second, where a click uses a healing
            // item, or, when NowHPitem is zero, straight to the third one, which leads into the
            // scene end.
            if(Input.GetKey(KeyCode.Mouse0)&&Input.GetMouseButtonDown(0)) 
            {
                Endflag=Endflag+1;
                if(Status.NowHPitem==0)
                {
                    Endflag=2;
                    return;
                }
            }
        }

        //表示の2枚目
        // else: the click that opens this screen does not also use the item.
        else if(Endflag==1)                        
        {
            sr1.color = new Color(sr1.color.r, sr1.color.g, sr1.color.b, 0f);
            sr2.color = new Color(sr2.color.r, sr2.color.g, sr2.color.b, 1f);
            // A click uses one healing item and fills the gauge; Resetflag runs Reset next frame,
            // which lets the stroking go on.
            if(Input.GetKey(KeyCode.Mouse0)&&Input.GetMouseButtonDown(0)) 
            {
                // ResetHP refills the gauge at once. HPReset keeps HPber from draining it again
                // until Reset, run by the next Update through Resetflag, sets HPTime back to 0 and
                // clears HPflag.
                Status.NowHPitem--;
                hpber.ResetHP();
                HPReset=true;
                Resetflag=true;
            }
        }

        //特定条件で表示
        if(Endflag==2)                      
        {
            // This is reached only through the NowHPitem check above. The return there keeps the
            // click that set Endflag to 2 from also counting here. A click on this screen sets
            // SetScene, and Update then switches to SetSceneUpdate.
            sr1.color = new Color(sr1.color.r, sr1.color.g, sr1.color.b, 0f);
            sr3.color = new Color(sr3.color.r, sr3.color.g, sr3.color.b, 1f);
            if(Input.GetKey(KeyCode.Mouse0)&&Input.GetMouseButtonDown(0)) 
            {
                sr3.color = new Color(sr3.color.r, sr3.color.g, sr3.color.b, 0);
                SetScene=true;
            }
        }
    }

    //場面の最後に行うシーン
    private void SetSceneUpdate()               
    {
        
        //BGMを停止
        if(SceneCount==0)                       
        {
           // Each numbered step runs on one frame only. Frame 0 stops the music, frame 1 stores
           // the slider, and frame 2 applies any level-up.
           bgmplayer.flag=false;   
           bgmplayer.BGMStop();
        }
        
        //取得した好感度のスライダーを保存
        if(SceneCount==1)                       
        {               
            //スライダー値の格納
            Status.SettingSaveData3=fav.GetSliderData(); 
            // GetSliderData must be read before SliderReset sets the slider to 0 and clears
            // Status.NowSetTime.
            fav.SliderReset();                              
        }

        //次場面に移行するときの初期化
        if(SceneCount==2)                       
        {   
            // The level rises only when Favorability filled the slider (Favoraflag2) and the level
            // is at most 4, so it stops at 5. A raised level starts from an empty stored slider.
            gifplayer.Preview=true;
            fav.SliderValueReset();

            //カンストしているかの確認
            if(Status.SettingSaveData1<=4&&Favorability.Favoraflag2)
            {
                //場面の好感度レベルを上げる
                Status.SettingSaveData1 ++;           

                //得られる好感度がわからないためリセット
                Status.SettingSaveData3=0;            
                status.SettingSave2();
                Favorability.Favoraflag2=false;
            }
        }

        //場面の最後に行うシーン再生時間
        SceneCount++;                           
        
        //終了 
        if(SceneCount==180)                     
        {
            // The count reaches 180 after 180 calls. It is zeroed before MainScene loads.
            SceneCount=0;
            //再生するテキスト番号を0に
            Status.NowScene=0;
            Status.Menuflag = true;
            Status.saveflag2=true;
            if(Status.Butonflag1==0)
            {
                Status.saveflag1=false;
            }
            Status.NextStart=true;

            //メインシーンに移動
            UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
        }    
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Order within a frame: lazy setup, the one-time level windows, hit tests that latch Clicflag1
    /// or Clicflag2, release handling, drag measuring, the movement check, then either the closing
    /// screens or the closing scene. LateUpdate later turns Overflag, MoveX and MoveY into model
    /// parameters.
    /// </summary>
    void Update()
    {
        //cubismmodel格納
        cubismmodel = GetComponent<CubismModel>();

        //取得出来ていなかったらreturn
        if (cubismmodel == null) { 
            return; 
        }

        //起動時処理
        if(Resetflag)
        {
            if(Init)
            {
                ResetStart();
                Init=false;
            }
            Reset();
            // The BGMPlayer on AudioSource is looked up again on every reset, unlike the objects
            // cached in ResetStart.
            GameObject Source = GameObject.Find("AudioSource");
            bgmplayer=Source.GetComponent<BGMPlayer>();
            Resetflag=false;
        }
        
        //ウィンドウ表示
        if(Status.SettingSaveData1==2&&!Status.Viewflag1)
        {
            // Each window shows while its level (2 or 3) is current and disappears for good after
            // one click, which sets Status.Viewflag1 or Status.Viewflag2.
            sr4.color = new Color(sr4.color.r, sr4.color.g, sr4.color.b, 1);
            if(Input.GetKey(KeyCode.Mouse0)&&Input.GetMouseButtonDown(0)) 
            {
                sr4.color = new Color(sr4.color.r, sr4.color.g, sr4.color.b, 0);
                Status.Viewflag1=true;
            }
        }

        //ウィンドウ表示
        if(Status.SettingSaveData1==3&&!Status.Viewflag2)                       
        {
            sr5.color = new Color(sr5.color.r, sr5.color.g, sr5.color.b, 1);
            if(Input.GetKey(KeyCode.Mouse0)&&Input.GetMouseButtonDown(0)) 
            {
                sr5.color = new Color(sr5.color.r, sr5.color.g, sr5.color.b, 0);
                Status.Viewflag2=true;
            }
        }

        //触った部位の判定
        if(ClicEvent()=="Square1"&&flag)                      
        {
            // flag is false while the closing screens run, so presses there start no stroke.
            Clicflag1=true;
        }
        
        if(Clicflag1==true)
        {   
            MouseX=Input.mousePosition.x;
            MouseY=Input.mousePosition.y;

            // Clicflag3 is true only from a release to the first frame of the next press, so the
            // start point is taken once per press.
            if(Clicflag3==true)
            {
                //クリック時にカーソル座標をfloatに変換し格納
                SetPosition(MouseX,MouseY);                     
                Clicflag3=false;
            }
            //触った部位が1であると格納 
            Objectflag=1;                                   
        }

        // The Square2 part reacts only from level 3 up.
        if(Status.SettingSaveData1>=3&&ClicEvent()=="Square2"&&flag)                      
        {
            Clicflag2=true;
        }
        
        if(Clicflag2==true)
        {   
            MouseX=Input.mousePosition.x;
            MouseY=Input.mousePosition.y;
            if(Clicflag4==true)
            {
                //クリック時にカーソル座標をfloatに変換し格納
                SetPosition(MouseX,MouseY);                     
                Clicflag4=false;
            }
            //触った部位が2であると格納 
            Objectflag=2;                                   
        }

        //ボタンを離したら行動を行わない
        if(Input.GetKey(KeyCode.Mouse0)==false)                    
        {
            // Release ends everything tied to the press and re-arms Clicflag3 and Clicflag4 so the
            // next press records a new start point. MoveY and count are left as they are.
            Overflag=0;
            Objectflag=0;           
            MoveX=0;            
            
            Pos = Vector3.zero;
            mousedrag=false;   
            mousedrag1=false;                    
            mouseflag=false;                     
            mousecounter=0;
            Clicflag1=false;   
            Clicflag2=false;            
            Clicflag3=true;
            Clicflag4=true;
            count2=0;
        }

        if(count2>30)
        {
            Favoraflag=true;
        }

        //頭に触れた状態で撫でる動作が行われていたら処理の実行
        if(Objectflag==1)                       
        {
            Overflag=1;
            // The head uses only the horizontal drag; part 2 uses both axes.
            GetMove1(MouseX);           
        }
        
        //その他に触れた場合
        if(Objectflag==2)                       
        {
            Overflag=2;
            GetMove2(MouseX,MouseY);
        }
        //ボタンが押されたかの判定
        if(mouseflag)                           
        {
            MouseUpdate();
        }
        
        //場面の最後のシーンに移っていなかったら
        if(SetScene==false)                     
        {
            // An empty gauge also sets flag false on every frame until Reset runs.
            if(hpber.HPflag)
            {
                EndUpdate();

                //ゲーム内動作の終了
                flag=false;
            
            }
        }
        //場面の最後のシーンを再生
        else                                    
        {
            //gifの描画
            if(SetSceneflag)
            {
                // The GIF is switched on once here; GifPlayer keeps playing it while Preview stays
                // true.
                gifplayer.Preview=true;
                SetSceneflag=false;
            }
            
            SetSceneUpdate();
        }
    }

    //動かすパラメータ、変化させたい量を引数に取る
    public void CubismBlendToValue(CubismParameter Param, float value) 
    {                                                                 
        // Override mode with weight 1 replaces the parameter's value. LateUpdate can set one
        // parameter several times in a frame, and the last call is the one that counts.
        Param.BlendToValue(
            CubismParameterBlendMode.Override, value, 1f);
    }

    //フラグ
    private Vector3 Pos = Vector3.zero;              
    /// <summary>
    /// Pos is the last sampled cursor position for MouseUpdate.
    /// </summary>
    private bool SetSceneflag=true;
    public bool MenuPrev=true;
    private bool flag=true;
    /// <summary>
    /// Clicflag3 and Clicflag4 are true between a release and the first frame of the next press on
    /// Square1 or Square2.
    /// </summary>
    private bool Clicflag3=true;
    private bool Clicflag4=true;

    /// <summary>
    /// Runs after Update in the same frame, so it sees this frame's Overflag, MoveX and MoveY. With
    /// Overflag 2, the first else zeroes FavoraParam2, then BustNadeNade sets it to 0.8. The flag
    /// == false block comes last so that it overrides both.
    /// </summary>
    void LateUpdate()
    {
        //gameobject１が触られたら
        if(Overflag==1)                         
        {
            //CubismParameter型で取得したパラメータに対し、変化を与える量を渡す。                                                     
            CubismBlendToValue(headnadeTrue,1);                     
            HeadNadeNade();
            TimeUpdate();
            if(Favoraflag)
            {
                Favora();
            }
        }
        //gameobject１に触れていないとき
        else                                    
        {
            CubismBlendToValue(headnadeTrue,0);
            CubismBlendToValue(headnade,0);
            CubismBlendToValue(FavoraParam,0);
            CubismBlendToValue(FavoraParam2,0);
        }

        if(Overflag==2)                           
        {
            CubismBlendToValue(Busthand1,1);                     
            CubismBlendToValue(Busthand2,1);   
            BustNadeNade();
            TimeUpdate();
             
        }
        //gameobject2に触れていないとき
        else                                    
        {
            CubismBlendToValue(Busthand1,0);
            CubismBlendToValue(Busthand2,0);
            CubismBlendToValue(Bustnade1,0);
            CubismBlendToValue(Bustnade2,0);
            // Not while the head is stroked, so that the blush that Favora set stays.
            if(Overflag!=1)
            {
                CubismBlendToValue(FavoraParam2,0);
            }
        }

        if(flag==false)                         
        {
            
            CubismBlendToValue(headnadeTrue,0);
            CubismBlendToValue(headnade,0);
            CubismBlendToValue(Busthand1,0);
            CubismBlendToValue(Busthand2,0);
            CubismBlendToValue(Bustnade1,0);
            CubismBlendToValue(Bustnade2,0);
            CubismBlendToValue(FavoraParam,0);
            CubismBlendToValue(FavoraParam2,0);
        
        }
    }
}

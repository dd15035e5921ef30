/*
 * Runs the end list screen. The first Update lays out six list objects in three columns according
 * to Status.clearflag1 to clearflag3. A click on endlist4, endlist5 or endlist6 starts the
 * matching EndUpdate1 to EndUpdate3, and a click on Botan1 starts EndUpdate. Each of these counts
 * frames, keeps the GIF playing and loads ClearScene1 to ClearScene3 or TitleScene on frame 180.
 * Clicflag lets only the first choice take effect. Before a clear scene loads, Status.Viewflag is
 * set, which Live2DAnimation1 reads to skip its progress reset.
 */
using UnityEngine;

public class EndList : MonoBehaviour
{
    //ゲーム内オブジェクトの格納
    [SerializeField] GameObject Buton1;     
    [SerializeField] GameObject List1;     
    [SerializeField] GameObject List2;     
    [SerializeField] GameObject List3;     
    [SerializeField] GameObject List4; 
    [SerializeField] GameObject List5; 
    [SerializeField] GameObject List6; 

    /// <summary>
    /// Clicflag blocks any further choice. Clicflag1 to Clicflag3 and flag select which transition
    /// runs each frame.
    /// </summary>
    private bool Clicflag=false;
    private bool Clicflag1=false;
    private bool Clicflag2=false;
    private bool Clicflag3=false;

    private bool flag=false;
    /// <summary>
    /// One counter is shared by all four transitions; Clicflag lets only one of them start.
    /// </summary>
    private int count=0;

    //メインカメラの格納
    [SerializeField] Camera _camera;

    //初回処理
    private bool Init=true;

    //ゲーム内オブジェクトの格納用
    private GameObject Object1;  

    //gifの取得用
    private GifPlayer gifplayer1;
    
    void Start()
    {
        
    }
    // タッチイベントを検知したときの処理
    string ClicEvent() 
    {     
        // Update calls this up to four times in one frame. Each call casts the same ray, so all of
        // them return the same name.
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
                //当たったオブジェクトが何であるかを返す                            
                return Object1.name;                     
            }
        }
        //タッチされていない時の初期値
        return  " ";          
    }

    /// <summary>
    /// Frames 1 to 177 keep the GIF on, frames 178 and 179 only count, and frame 180 loads the
    /// title. The three numbered copies below differ only in the flags they clear, setting
    /// Status.Viewflag and the scene they load.
    /// </summary>
    private void EndUpdate()
    {
        //カウントを進行
        count++;

        //遷移する前に描画モーションを実行
        if(count<178)
        {
            gifplayer1.Preview=true;
        }

        //タイトルへ遷移
        if(count==180)                          
        {
            flag=false;

            //タイトルに移動
            UnityEngine.SceneManagement.SceneManager.LoadScene("TitleScene");
        }     
    }

    private void EndUpdate1()
    {
        //カウントを進行
        count++;

        //遷移する前に描画モーションを実行
        if(count<178)
        {
            gifplayer1.Preview=true;
        }

        //クリアシーンへ遷移
        if(count==180)                          
        {
            flag=false;
            Clicflag=false;
            Clicflag1=false;
            Status.Viewflag=true;

            //クリアシーンに移動
            UnityEngine.SceneManagement.SceneManager.LoadScene("ClearScene1");
        }     
    }

    private void EndUpdate2()
    {
        //カウントを進行
        count++;

        //遷移する前に描画モーションを実行
        if(count<178)
        {
            gifplayer1.Preview=true;
        }

        //クリアシーンへ遷移
        if(count==180)                          
        {
            flag=false;
            Clicflag=false;
            Clicflag2=false;
            Status.Viewflag=true;

            //クリアシーンに移動
            UnityEngine.SceneManagement.SceneManager.LoadScene("ClearScene2");
        }     
    }

    private void EndUpdate3()
    {
        //カウントを進行
        count++;

        //遷移する前に描画モーションを実行
        if(count<178)
        {
            gifplayer1.Preview=true;
        }

        //クリアシーンへ遷移
        if(count==180)                          
        {
            flag=false;
            Clicflag=false;
            Clicflag3=false;
            Status.Viewflag=true;

            //クリアシーンに移動
            UnityEngine.SceneManagement.SceneManager.LoadScene("ClearScene3");
        }     
    }

    void Update()
    {
        //初回処理
        if(Init)                            
        {
            //gifの取得
            GameObject gifplayer1Object = GameObject.Find("RawImage");
            gifplayer1=gifplayer1Object.GetComponent<GifPlayer>();

            //クリア状況に応じてリストを配置
            if(Status.clearflag1)
            {
                // Each column holds a pair. For a cleared entry, List1 to List3 goes up to y 6.8
                // and List4 to List6 to y 0; otherwise the two swap. x values of −5.6, 0 and 5.6
                // give the three columns.
                List1.transform.position = new Vector3(-5.6f, 6.8f, 0);
                List4.transform.position = new Vector3(-5.6f, 0, 0);
            }
            else
            {
                List4.transform.position = new Vector3(-5.6f, 6.8f, 0);
                List1.transform.position = new Vector3(-5.6f, 0, 0);
            }

            if(Status.clearflag2)
            {
                List2.transform.position = new Vector3(0, 6.8f, 0);
                List5.transform.position = new Vector3(0, 0, 0);
            }
            else
            {
                List5.transform.position = new Vector3(0, 6.8f, 0);
                List2.transform.position = new Vector3(0, 0, 0);
            }

            if(Status.clearflag3)
            {
                List3.transform.position = new Vector3(5.6f, 6.8f, 0);
                List6.transform.position = new Vector3(5.6f, 0, 0);
            }
            else
            {
                List6.transform.position = new Vector3(5.6f, 6.8f, 0);
                List3.transform.position = new Vector3(5.6f, 0, 0);
            }

            Init=false;
        }

        // Clicflag lets only the first choice, an entry or the title, take effect, so later clicks
        // on entries are ignored while a transition runs.
        if(ClicEvent()=="endlist4"&&Clicflag==false)
        {
            Clicflag=true;
            Clicflag1=true;
        }

        if(ClicEvent()=="endlist5"&&Clicflag==false)
        {
            Clicflag=true;
            Clicflag2=true;
        }

        if(ClicEvent()=="endlist6"&&Clicflag==false)
        {
            Clicflag=true;
            Clicflag3=true;
        }

        //ボタンをクリックしたら処理を行う
        if(ClicEvent()=="Botan1"&&Clicflag==false)                      
        {
            flag=true;
            Clicflag=true;
        }

        if(flag)
        {
            EndUpdate();
        }

        if(Clicflag1)
        {
            EndUpdate1();
        }

        if(Clicflag2)
        {
           EndUpdate2();
        }

        if(Clicflag3)
        {
            EndUpdate3();
        }
    }
}

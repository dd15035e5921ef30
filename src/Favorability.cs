/*
 * Fills the favorability slider from the stroke time in Status.NowSetTime. On the first Update it
 * picks a divisor from the level in Status.SettingSaveData1 and restores the slider to the saved
 * Status.SettingSaveData3. Each frame, while time has built up and the Comunication on setsuna2
 * reports mousedrag1, the slider is set to NowSetTime divided by that divisor, plus the saved
 * value. At 0.99 it snaps to 1 and sets the static Favoraflag2, which Comunication uses to raise
 * the level.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Favorability : MonoBehaviour
{
    //スライダーの格納
    [SerializeField] Slider slider;

    //テキストオブジェクトの格納
    [SerializeField] TMP_Text textmeshpro;

    //初回処理判定
    private static bool Init=true;
    public bool Loadflag=true;

    //撫でる動作ができているか
    private bool flag=false;

    //読み込み時の初期化
    private void Loading()
    {
        Status.NowSetTime=0;
        if(Status.FirstStartflag3)
        {
            Status.SettingSaveData3=0;
            Status.FirstStartflag3=false;
        }
    }

    void Start()
    {
        if(Init)
        {
            Init=false;
        }
    }

    //時間を取得するのに使う
    private void GetTime()                 
    {
        //シーンインデックスがSceneであるなら（ゲームシーン）読み込み
        if(Status.NowScene==1)   
        {     
            Comunication c_get = GameObject.Find("setsuna2").GetComponent<Comunication>();
            // Outside NowScene 1 the flag keeps its last value.
            flag=c_get.mousedrag1;
        }
    }
    private float Favora=500;

    public static bool Favoraflag2=false;

    //スライダーを初期状態に戻す
    public void SliderReset()                  
    {
        Favoraflag1=false;
        slider.value=0;
        Status.NowSetTime=0;
        textmeshpro.SetText(" ");
    }
    
    //スライダーの値のみを初期化
    public void SliderValueReset()
    {
        slider.value=0;
    }
    //スライダーの値を受け渡し
    public float GetSliderData()          
    {
        return slider.value;
    }

    public bool Favoraflag1=false;
    private bool debugfalg=false;
    void Update()
    {
        //テキストオブジェクトを取得出来ていなかったら
        if(textmeshpro == null) {               
            return; 
        }

        //初期化処理
        if(Loadflag)
        {
            Loading();
            textmeshpro.SetText(Status.SettingSaveData1.ToString());
            // Levels 1 to 5 pick the divisor; any other level keeps the previous value, which is
            // 500 on first load.
            switch(Status.SettingSaveData1)
            {
                case 1:
                    Favora=400;
                    break;
                case 2:
                    Favora=560;
                    break;
                case 3:
                    Favora=2800;
                    break;
                case 4:
                    Favora=2400;
                    break;
                case 5:
                    Favora=8000;
                    break;
            }
            
            slider.value=Status.SettingSaveData3;

            Loadflag=false;
        }
        
        //上昇値格納用変数
        float SetValue=0;                      
        
        GetTime();      

        //HPが経過していて触れていたら実行    
        if(Status.NowSetTime>0&&flag)                         
        {
            // Example: at level 1 (divisor 400), with 200 stored time and 0.25 saved, the slider
            // shows 0.5 + 0.25 = 0.75. Favoraflag1 stops further filling once the slider is full,
            // until SliderReset.
            if(Favoraflag1==false&&debugfalg==false&&slider.value>=0)
            {   
                //経過時間を好感度ゲージの上昇値に格納
                SetValue=Status.NowSetTime/Favora;

                //スライダーにゲージ上昇に要する量を加える
                slider.value=SetValue+Status.SettingSaveData3;
            }

            //ゲージの最大値を１に固定
            if(slider.value>=0.99f)                       
            {
                // SliderReset clears Favoraflag1; Favoraflag2 is cleared by Comunication after a
                // level-up.
                slider.value=1;
                SetValue=0;
                Favoraflag1=true;
                Favoraflag2=true;
            }
        }
    }
}

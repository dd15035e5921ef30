/*
 * Drains the healing gauge as stroke steps build up. Each frame in NowScene 1, it reads HPTime and
 * mousedrag1 from the Comunication on setsuna2 and sets the slider to 1 − HPTime / 80. For
 * example, HPTime 20 gives 0.75. At 0 it sets HPflag, which makes Comunication show its closing
 * screens. ResetHP refills the gauge.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPber : MonoBehaviour
{
    //スライダーの格納
    [SerializeField] Slider slider;
    private int SetTime;
    private bool flag=false;

    //HPを満たしたかのフラグ
    public bool HPflag=false;

    private void Start()
    {
        
    }
    
    //時間を取得するのに使う
    private void GetTime()                 
    {
        //シーンインデックスがSceneであるなら（ゲームシーン）読み込み
        if(Status.NowScene==1)   
        {     
            Comunication c_get = GameObject.Find("setsuna2").GetComponent<Comunication>();
            SetTime=c_get.HPTime;
            flag=c_get.mousedrag1;

        }
    }

    public void ResetHP()
    {
        slider.value =1.0f;
        HPflag=false;
    }
    /// <summary>
    /// Outside NowScene 1 this returns false, so the drain is never paused there.
    /// </summary>
    private bool GetHPReset()
    {
        if(Status.NowScene==1)
        {
            Comunication c_get = GameObject.Find("setsuna2").GetComponent<Comunication>();
            return c_get.HPReset;
        }
        return false;

    }

    private void Reset()
    {
        SetTime=0;
        flag=false;
        HP=80f;
        slider.value =1.0f;
    }
    private float HP=80;
    public bool Init=true;
    private void Update()
    {
        if(slider == null) {                    
            return; 
        }
        if(Init)
        {
            Reset();
            Init=false;
        }
        // While Comunication's HPReset is set, right after an item refill, the whole drain is
        // skipped. This keeps the old HPTime from pulling the gauge down before Comunication's
        // Reset zeroes it.
        if(!GetHPReset())
        {
            //いやしゲージの減少量の格納用
            float SetValue=0f;                  
            //時間を取得
            GetTime();                          
            //HPが経過していて触れていたら実行
            if(SetTime>0&&flag)  
            {
                //HP判定が無効状態かつスライダーが1.0以下なら処理実行
                if(HPflag==false&&slider.value<=1.0f)
                {   
                    //経過時間をいやしゲージの下降値に格納
                    SetValue=SetTime/HP;

                    //スライダーにゲージ下降に要する量を加える
                    slider.value=1.0f-SetValue;
                }

                 //ゲージの最小値を0に固定
                if(slider.value<=0f)           
                {
                    // HPflag blocks further drain until ResetHP clears it.
                    SetValue=0;
                    slider.value=0;

                    //いやしゲージ判定有効
                    HPflag=true;
                }
            }
        }
    }
}

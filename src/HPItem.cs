/*
 * Shows the healing item count from Status.NowHPitem while Status.Menuflag is set, and a single
 * space otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework.Raycasting;
using TMPro;

public class HPItem : MonoBehaviour
{
    //テキストメッシュプロの格納
    [SerializeField] TMP_Text  textmeshpro;

    private bool Init=true;//初回処理
    void Start()
    {
        
    }

    void Update()
    {
        if(textmeshpro == null) {                
            return; 
        }
        //初回処理
        if(Init)
        {
            textmeshpro.SetText("0");
            Init=false;
        }
        //メニューが開かれたら処理
        if(Status.Menuflag)
        {   
            //アイテムの現在数の取得
            textmeshpro.SetText(Status.NowHPitem.ToString());
        }
        else
        {
            textmeshpro.SetText(" ");
        }
    }
}

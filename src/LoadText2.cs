/*
 * Shows dialogue lines one character at a time, advances on a mouse click, and drives the
 * Live2DAnimation2 component on "setsuna_v". TextCount works as a state: 0 loads and splits the
 * text assets, 1 starts typing, 3 means typing is running, and 2 waits for a click. Advancing sets
 * motionflag to the new line index and raises the model's triggerSet, so the model plays clip
 * cv06, cv11, cv12 or cv13 for indexes 0 to 3. Each frame, a name from the name list is written to
 * SetName on "GameObject".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System.Collections;



public class LoadText2 : MonoBehaviour
{

    //テキストコンポネント
    [SerializeField] TMP_Text textmeshpro = null;
    //テクストファイル
    [SerializeField] TextAsset TextData = null;
    [SerializeField] TextAsset NameData = null;

    //文字送り時間
    [SerializeField] float feedTime = 0;


    string LoadTextData;
    string[] Text1;
    string[] NameText;

    int textNum;
    public int TextCount = 0;

    bool Init = true;

    int NowName = 0;

    Live2DAnimation2 animator;


    //モーションフラグ
    public int motionflag = 0;



    // Start is called before the first frame update
    void Start()
    {
        motionflag = 0;




    }




    /// <summary>
    /// Missing TextData keeps TextCount at 0, so loading is attempted again next frame.
    /// </summary>
    void TextReset()
    {
        if (TextData == null)
        {
            return;
        }
        LoadTextData = TextData.text;


        // Split on '\n' only; the first line is set with nothing visible until typing starts.
        Text1 = LoadTextData.Split(char.Parse("\n"));


        textmeshpro.SetText(Text1[0], true);
        textmeshpro.maxVisibleCharacters = 0;


        // Returning here leaves TextCount at 0, so without NameData the first line stays hidden.
        if (NameData == null)
        {
            return;
        }


        string Load = NameData.text;

        NameText = Load.Split(char.Parse("\n"));



        TextCount = 1;
    }

    void TextNext()
    {

        // An empty current line halts advancing; a trailing newline in the text yields such an
        // entry at the end.
        if (Text1[textNum] == "")
        {
            return;
        }
        else
        {
            // Wraps around: with 4 lines, index 3 goes to 4 and is reset to 0.
            textNum++;
            if (textNum >= Text1.Length)
            {
                textNum = 0;
            }
            textmeshpro.text = Text1[textNum];
            textmeshpro.maxVisibleCharacters = 0;
            triggerSet();
            SetMotion();
        }
    }


    /// <summary>
    /// One more character appears every feedTime seconds, so 20 characters at 0.05 take about a
    /// second; TextCount 2 then allows a click.
    /// </summary>
    IEnumerator TextOrderUp()
    {
        int length = textmeshpro.text.Length;
        for (int i = 0; i < length; i++)
        {
            textmeshpro.maxVisibleCharacters = i + 1;
            yield return new WaitForSeconds(feedTime);
        }
        TextCount = 2;

    }

    void NameSet()
    {
        GameObject Objectname = GameObject.Find("GameObject");

        SetName setname = Objectname.GetComponent<SetName>();

        // NowName stays 0 in this class, so the first name entry is always shown.
        setname.Name = NameText[NowName];
    }

    void triggerSet()
    {
        animator.triggerSet = true;
    }

    void SetMotion()
    {
        motionflag = textNum;
    }

    void triggerReset()
    {
        animator.Resettrigger = true;
    }



    // Update is called once per frame
    void Update()
    {
        if (textmeshpro == null)
        {
            return;
        }




        if (Init == true)
        {
            GameObject model = GameObject.Find("setsuna_v");
            animator = model.GetComponent<Live2DAnimation2>();
            Init = false;
        }



        switch (TextCount)
        {
            case 0:
                TextReset();
                break;

            case 1:
                // TextCount is 3 while the coroutine runs, so one typing runs per line.
                TextCount = 3;
                StartCoroutine(TextOrderUp());
                break;

            case 2:
                if (Live2DAnimation2.NowMotion <= 2 && Input.GetKey(KeyCode.Mouse0) && Input.GetKeyDown(KeyCode.Mouse0))
                {
                    TextNext();
                    TextCount = 1;
                }
                break;
        }
        NameSet();
    }
}

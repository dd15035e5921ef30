/*
 * Runs the main screen's buttons and the short frame-counted sequences they start, keeping shared
 * state in static Status fields. ClicEvent raycasts a mouse click in 2D and returns the name of
 * the object it hits. Botan1 starts a 300-frame sequence that loads "OsawariScene", Botan3 a
 * 60-frame sequence that ends the day and saves, and Botan4 a 60-frame sequence that adds to
 * SettingSaveData2. Status.Clicflag stays set while a sequence runs, which blocks the other
 * buttons. Butonflag2 tracks the Botan1/Botan2 pair and Butonflag1 the Botan4/Botan5 pair: 0 means
 * ready, 1 running, 2 used with the pair swapped, and 3 is set only briefly to swap the pair back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainButon : MonoBehaviour
{
    [SerializeField] GameObject Botan1;
    [SerializeField] GameObject Botan2;
    [SerializeField] GameObject Botan3;
    [SerializeField] GameObject Botan4;
    [SerializeField] GameObject Botan5;
    [SerializeField] Camera _camera = null;
    int Count1 = 0;
    int Count2 = 0;
    int Count3 = 0;
    GameObject Object1;
    /// <summary>
    /// Static, so the first-load block runs once per session rather than on every scene load; Init2
    /// belongs to the instance and runs again each time this scene loads.
    /// </summary>
    static bool Init1 = true;
    bool Init2 = true;

    GifPlayer gifplayer;
    Status status;
    BGMPlayer bgmplayer;

    bool Buton3flag = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    void Load()
    {
        GameObject gif = GameObject.Find("RawImage");
        gifplayer = gif.GetComponent<GifPlayer>();
        GameObject DataObject2 = GameObject.Find("DataObject2");
        status = DataObject2.GetComponent<Status>();
        GameObject Object = GameObject.Find("AudioSource");
        bgmplayer = Object.GetComponent<BGMPlayer>();
    }

    string ClicEvent()
    {

        // GetMouseButtonDown stays true for the whole frame, so each button method that calls this
        // in the same frame sees the same click; " " means no click or no hit.
        if (Input.GetKey(KeyCode.Mouse0) && Input.GetMouseButtonDown(0))
        {

            Ray ray = _camera.ScreenPointToRay(Input.mousePosition);

            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);

            if (hit.collider)
            {
                Object1 = hit.collider.gameObject;
                return Object1.name;
            }
        }
        return " ";
    }


    void Buton1Update()
    {
        if (ClicEvent() == "Botan1")
        {
            Status.Butonflag2 = 1;
            Status.Clicflag = true;
        }
    }

    void Buton3Update()
    {

        if (ClicEvent() == "Botan3")
        {
            Buton3flag = true;
            Status.Clicflag = true;
        }

    }

    void Buton4Update()
    {
        if (ClicEvent() == "Botan4")
        {
            Status.Butonflag1 = 1;
            Status.Clicflag = true;
        }
    }

    /// <summary>
    /// Count1 is tested before it rises, so Preview is set on 298 calls and the scene loads on the
    /// 300th; the music stops on the first call.
    /// </summary>
    void ButonUpdate1()
    {
        if (Count1 == 0)
        {
            bgmplayer.flag = false;
            bgmplayer.BGMStop();
        }

        if (Count1 < 298)
        {
            gifplayer.Preview = true;
        }

        Count1++;


        if (Count1 == 300)
        {
            Count1 = 0;
            Status.NowScene = 1;
            Status.Clicflag = false;
            Status.Butonflag2 = 2;
            SceneManager.LoadScene("OsawariScene");
        }
    }

    void ButonUpdate2()
    {
        // The music stops here only if the day is already 6 when the sequence starts.
        if (Status.NowDay == 6 && Count2 == 0)
        {
            bgmplayer.flag = false;
            bgmplayer.BGMStop();
        }

        if (Count2 < 58)
        {
            gifplayer.Preview = true;


        }
        Count2++;

        // On frame 58 both pairs are swapped back through flag 3 and reset to 0, the save flags
        // are cleared, the day advances and both settings are saved. Starting from day 5, NowDay
        // becomes 6 and the day-6 block below loads "ClearScene" in the same call.
        if (Count2 == 58)
        {
            Status.Butonflag1 = 3;
            ButonChange1();
            Status.Butonflag1 = 0;
            Status.Butonflag2 = 3;
            ButonChange2();
            Status.Butonflag2 = 0;
            Status.saveflag1 = false;
            Status.saveflag2 = false;
            Status.NowDay++;
            status.SettingSave1();
            status.SettingSave2();

        }

        // For days up to 5, the sequence ends on frame 60, clicks are allowed again and the GIF
        // player is re-armed.
        if (Status.NowDay <= 5 && Count2 == 60)
        {
            Count2 = 0;
            Status.Clicflag = false;
            gifplayer.Init = true;
            Buton3flag = false;
        }

        if (Status.NowDay == 6)
        {

            Count2 = 0;
            Status.Clicflag = false;
            Buton3flag = false;
            SceneManager.LoadScene("ClearScene");

            if(Status.SettingSaveData1 >= 5)
            {
                Count2 = 0;
                Status.Clicflag = false;
                Buton3flag = false;
            }


        }
    }

    /// <summary>
    /// Preview is set on 58 calls, 2500 is added on the 58th, and on the 60th Botan4 is marked used
    /// (flag 2), saveflag1 is set and the pair is swapped.
    /// </summary>
    void ButonUpdate3()
    {
        if (Count3 < 58)
        {
            gifplayer.Preview = true;
        }
        Count3++;
        if (Count3 == 58)
        {
            Status.SettingSaveData2 += 2500;
        }
        if (Count3 == 60)
        {
            Count3 = 0;
            Status.Clicflag = false;
            Status.Butonflag1 = 2;
            Status.saveflag1 = true;
            ButonChange1();
            gifplayer.Init = true;
        }
    }

    void ButonChange1()
    {
        // Flag 2 puts Botan5 in the x 7.15 slot and Botan4 in the x 10.95 slot; flag 3 reverses
        // them, and other values move nothing.
        if (Status.Butonflag1 == 2)
        {
            Botan5.transform.position = new Vector3(7.15f, -0.57f, -0.5f);
            Botan4.transform.position = new Vector3(10.95f, -0.57f, -0.8f);
        }
        if (Status.Butonflag1 == 3)
        {
            Botan4.transform.position = new Vector3(7.15f, -0.57f, -0.5f);
            Botan5.transform.position = new Vector3(10.95f, -0.5f, -0.8f);
        }

    }

    void ButonChange2()
    {
        // Same swap for Botan1 and Botan2 on the y -2.1 row.
        if (Status.Butonflag2 == 2)
        {
            Botan2.transform.position = new Vector3(7.15f, -2.1f, -0.5f);
            Botan1.transform.position = new Vector3(10.95f, -2.1f, -0.8f);
        }
        if (Status.Butonflag2 == 3)
        {
            Botan1.transform.position = new Vector3(7.15f, -2.1f, -0.5f);
            Botan2.transform.position = new Vector3(10.95f, -2.1f, -0.8f);
        }
    }

    // Update is called once per frame
    void Update()
    {

        


        //ロード
        if (Init1 == true)
        {
            Load();
            // A NowProgress1 of 1 loads the saved state into Status.
            if (Status.NowProgress1 == 1)
            {
                status.Load();
            }

            Init1 = false;
        }
        //スタートの時
        if (Init2 == true)
        {
            Load();
            // On a fresh start, each pair is placed to match its save flag; a used pair keeps flag
            // 2, which keeps its button from taking clicks.
            if (Status.NextStart == true)
            {

                if (Status.saveflag1 == false)
                {
                    Status.Butonflag1 = 3;
                    ButonChange1();
                    Status.Butonflag1 = 0;
                }
                else
                {
                    Status.Butonflag1 = 2;
                    ButonChange1();
                    
                }

                if (Status.saveflag2 == false)
                {
                    Status.Butonflag2 = 3;
                    ButonChange2();
                    Status.Butonflag2 = 0;
                }
                else
                {
                    Status.Butonflag2 = 2;
                    ButonChange2();
                }

                Status.NextStart = false;

            }
            Status.Clicflag = false;
            // Clicflag and SaveVolume are reset every time this scene loads.
            Status.SaveVolume = 0.5f;
            if (Status.Resetflag == true)
            {
                status.Reset();
                Status.Resetflag = false;
            }
            Init2 = false;
        }

        //1番ボタン
        if (Status.Butonflag2 == 0 && Status.Clicflag == false)
        {
            // A button takes a click only when its flag is 0 and no sequence is running; flag 1
            // then runs its sequence every frame until it finishes.
            Buton1Update();
        }
        if (Status.Butonflag2 == 1)
        {
            ButonUpdate1();
        }
        //3番ボタン
        if (Buton3flag == false)
        {
            if (Status.Clicflag == false)
            {
                Buton3Update();
            }
        }
        else
        {
            ButonUpdate2();
        }
        //4番
        if (Status.Butonflag1 == 0 && Status.Clicflag == false)
        {
            Buton4Update();
        }
        if (Status.Butonflag1 == 1)
        {
            ButonUpdate3();
        }







    }
}

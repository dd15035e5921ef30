/*
 * Drives an in-game pause menu from mouse clicks. Update waits for a click on the object named
 * Botan10, then MenuUpdate runs each frame and routes clicks, by the name of the hit object, to
 * the close, save, volume, resolution and quit-to-title panels. Panels appear when their sprite
 * alpha is set to 1, and buttons move in or out by fixed world positions; Reset restores the
 * closed layout. The static Status.Clicflag is shared with other click-driven panels so only one
 * opens at a time, and Status.Menuflag tells the day and money labels whether to show.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    [SerializeField] private GameObject bg1;
    [SerializeField] private GameObject bg2;
    [SerializeField] private GameObject bg3;
    [SerializeField] private GameObject bg4;
    [SerializeField] private GameObject bg5;
    [SerializeField] private GameObject bg6;
    [SerializeField] private GameObject volbg;
    [SerializeField] private GameObject resbg;
    [SerializeField] private GameObject s1;

    [SerializeField] private GameObject Buton1;
    [SerializeField] private GameObject Buton2;
    [SerializeField] private GameObject Buton3;
    [SerializeField] private GameObject Buton5;
    [SerializeField] private GameObject Buton6;
    [SerializeField] private GameObject Buton7;
    [SerializeField] private GameObject Buton8;
    [SerializeField] private GameObject Buton9;
    [SerializeField] private Camera _camera;

    /// <summary>
    /// Last object hit by ClicEvent; it is read only to return its name.
    /// </summary>
    private GameObject Object1;

    /// <summary>
    /// Butonflag1 means the menu is open, Butonflag2 that the save countdown is running, Butonflag3
    /// that the volume panel is open and Butonflag4 that the resolution panel is open; Buton2Update
    /// clears all four together.
    /// </summary>
    private bool Butonflag1 = false;
    private bool Butonflag2 = false;
    private bool Butonflag3 = false;
    private bool Butonflag4 = false;


    private Status status;

    /// <summary>
    /// Frames the save message s1 has been shown; at 120 the menu closes.
    /// </summary>
    private int Count1 = 0;
    private bool All;

    /// <summary>
    /// These request closing and saving; once set they stay set until Buton2Update clears them, so
    /// their handler runs on every frame in between.
    /// </summary>
    private bool ButonClicflag1 = false;
    private bool ButonClicflag2 = false;

    /// <summary>
    /// Frames since the quit to title began; the scene loads when it reaches 300.
    /// </summary>
    private int Count2 = 0;
    private bool ButonClicflag3 = false;

    private BGMPlayer bgmplayer;
    private GifPlayer gifplayer;

    /// <summary>
    /// Sizes used by ResUpdate: the windowed 1280x720 choice, and 1920x1080 for both the windowed
    /// and the full-screen choice.
    /// </summary>
    int res1x = 1280;
    int res1y = 720;
    int res2x = 1920;
    int res2y = 1080;

    /// <summary>
    /// Initflag makes Update run Reset on its next frame and Initflag1 makes MenuUpdate lay out the
    /// open menu once; Buton2Update sets both back to true so every opening starts from the same
    /// layout.
    /// </summary>
    private bool Initflag = true;
    private bool Initflag1 = true;
    /// <summary>
    /// Changes only alpha and keeps RGB, so the sprite keeps its tint when ColorSetSR shows it
    /// again.
    /// </summary>
    private void ColorResetSR(SpriteRenderer sp)
    {
        Color c = sp.color;
        sp.color = new Color(c.r, c.g, c.b, 0);
    }
    private void ColorSetSR(SpriteRenderer sp)
    {
        Color c = sp.color;
        sp.color = new Color(c.r, c.g, c.b, 1);
    }

    /// <summary>
    /// Closed layout: hides every panel sprite and parks Buton2, Buton3 and Buton5 to Buton9 at
    /// fixed positions.
    /// </summary>
    private void Reset()
    {
        ColorResetSR(bg1.GetComponent<SpriteRenderer>());
        ColorResetSR(bg2.GetComponent<SpriteRenderer>());
        ColorResetSR(bg3.GetComponent<SpriteRenderer>());
        ColorResetSR(bg4.GetComponent<SpriteRenderer>());
        ColorResetSR(bg5.GetComponent<SpriteRenderer>());
        ColorResetSR(bg6.GetComponent<SpriteRenderer>());
        ColorResetSR(volbg.GetComponent<SpriteRenderer>());
        ColorResetSR(resbg.GetComponent<SpriteRenderer>());
        ColorResetSR(s1.GetComponent<SpriteRenderer>());
        Buton2.transform.position = new Vector3(7.8f, 5.5f, 0);
        Buton3.transform.position = new Vector3(0, 14.4f, 0);
        Buton5.transform.position = new Vector3(0, 9.5f, 0);
        Buton6.transform.position = new Vector3(0, 6.8f, 0);
        Buton7.transform.position = new Vector3(-7.0f, 11.8f, 0);
        Buton8.transform.position = new Vector3(-7.0f, 9.4f, 0);
        Buton9.transform.position = new Vector3(-7.0f, 6.8f, 0);
    }
    /// <summary>
    /// Returns the name of the 2D collider under the cursor only on the frame the left button goes
    /// down, else a single space. MenuUpdate calls it several times per frame, each time raycasting
    /// again with the same mouse state.
    /// </summary>
    private string ClicEvent()
    {

        if (Input.GetKey(KeyCode.Mouse0))
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = _camera.ScreenPointToRay(Input.mousePosition);
                var hit = Physics2D.Raycast(ray.origin, ray.direction);
                if (hit.collider)
                {
                    Object1 = hit.collider.gameObject;
                    return Object1.name;
                }

            }
        }
        return " ";

    }
    /// <summary>
    /// Looks up helpers by object name; GameObject.Find returns null when no active object has that
    /// name, and the GetComponent call after it would then throw.
    /// </summary>
    void Start()
    {
        GameObject obj2 = GameObject.Find("RawImage");
        gifplayer = obj2.GetComponent<GifPlayer>();

        GameObject obj3 = GameObject.Find("AudioSource");
        bgmplayer = obj3.GetComponent<BGMPlayer>();

        GameObject obj = GameObject.Find("DataObject2");
        status = obj.GetComponent<Status>();

    }

    void Update()
    {
        if (Initflag)
        {
            Reset();
            Initflag = false;
        }
        if (!Butonflag1)
        {
            // Opens only when no other panel holds Status.Clicflag, and takes it so those panels
            // stay closed while the menu is open.
            if (!Status.Clicflag)
            {
                if (ClicEvent() == "Botan10")
                {
                    Status.Clicflag = true;
                    Butonflag1 = true;
                }
            }
        }
        else
        {
            MenuUpdate();
        }
    }
    //ボタン1が押された
    private void Buton1Update()
    {
        // Butonflag2 switches MenuUpdate to the 120-frame confirmation. The day, level, money, HP
        // item count and slider value are then copied into the Status save fields before the four
        // save calls run in this order.
        Butonflag2 = true;

        Buton3.transform.position = new Vector3(0, 14.4f, 0);
        Buton5.transform.position = new Vector3(0, 9.5f, 0);
        Buton6.transform.position = new Vector3(0, 6.8f, 0);
        ColorResetSR(bg2.GetComponent<SpriteRenderer>());
        ColorSetSR(bg3.GetComponent<SpriteRenderer>());

        Status.Startflag = true;
        Status.saveflag = true;

        Status.SaveDay = Status.NowDay;
        Status.SaveLevel = Status.SettingSaveData1;
        Status.SaveMoney = Status.SettingSaveData2;
        Status.SaveHPitem = Status.NowHPitem;
        Status.SaveSliderValue = Status.SettingSaveData3;
        Status.NowProgress1 = 1;

        // Each save flag is true only when the matching Status.Butonflag value is exactly 2; 0, 1
        // or any other value stores false.
        if (Status.Butonflag1 == 2)
        {
            Status.saveflag1 = true;
        }
        else
        {
            Status.saveflag1 = false;
        }
        if (Status.Butonflag2 == 2)
        {
            Status.saveflag2 = true;
        }
        else
        {
            Status.saveflag2 = false;
        }

        status.Save();
        status.SettingSave2();
        status.SettingSave1();
        status.ClearSave();

    }
    //ここまで　ボタン1が押された

    //ボタン2が押された
    private void Buton2Update()
    {
        // Frees Status.Clicflag and sets Menuflag so the labels show again; Count2 and
        // ButonClicflag3 are left untouched.
        Reset();
        Status.Clicflag = false;

        Butonflag1 = false;
        Butonflag2 = false;
        Butonflag3 = false;
        Butonflag4 = false;

        Initflag = true;
        Initflag1 = true;

        Status.Menuflag = true;

        ButonClicflag1 = false;
        ButonClicflag2 = false;
    }
    //ここまで　ボタン2が押された

    //ボタン3が押された
    private void Buton3Update()
    {
        // Butonflag3 also turns off the general Botan11 check in MenuUpdate, so closing goes
        // through ButonUpdate2.
        Butonflag3 = true;

        ColorResetSR(bg2.GetComponent<SpriteRenderer>());
        ColorSetSR(bg4.GetComponent<SpriteRenderer>());
        ColorSetSR(volbg.GetComponent<SpriteRenderer>());
        Buton3.transform.position = new Vector3(0, 14.4f, 0);
        Buton5.transform.position = new Vector3(0, 9.5f, 0);
        Buton6.transform.position = new Vector3(0, 6.8f, 0);
    }

    private void Buton4Update()
    {
        // Places the three choices at y 2.1, 0 and -2.1 and puts resbg beside the one matching
        // Status.Nowres, e.g. Nowres 1 puts it at y 0; any other value leaves resbg where it was.
        Butonflag4 = true;

        ColorSetSR(bg5.GetComponent<SpriteRenderer>());
        ColorSetSR(resbg.GetComponent<SpriteRenderer>());
        ColorResetSR(bg2.GetComponent<SpriteRenderer>());
        Buton3.transform.position = new Vector3(0, 14.4f, 0);
        Buton5.transform.position = new Vector3(0, 9.5f, 0);
        Buton6.transform.position = new Vector3(0, 6.8f, 0);
        Buton7.transform.position = new Vector3(0, 2.1f, 0);
        Buton8.transform.position = new Vector3(0, 0f, 0);
        Buton9.transform.position = new Vector3(0, -2.1f, 0);

        switch (Status.Nowres)
        {
            case 0:
                resbg.transform.position = new Vector3(-5.7f, 2.1f, 0);
                break;
            case 1:
                resbg.transform.position = new Vector3(-5.7f, 0f, 0);
                break;
            case 2:
                resbg.transform.position = new Vector3(-5.7f, -2.1f, 0);
                break;
        }
    }


    //ボタン5が押された
    private void Buton5Update()
    {
        // Runs every frame after Botan15: the first frame (Count2 0) stops the music, every frame
        // hides the menu, and the GIF preview is requested while Count2 is below 298.
        if (Count2 == 0)
        {
            bgmplayer.flag = false;
            bgmplayer.BGMStop();
        }
        ColorResetSR(bg2.GetComponent<SpriteRenderer>());
        Buton2.transform.position = new Vector3(7.8f, 5.5f, 0);
        Buton3.transform.position = new Vector3(0, 14.4f, 0);
        Buton5.transform.position = new Vector3(0, 9.5f, 0);
        Buton6.transform.position = new Vector3(0, 6.8f, 0);
        if (Count2 < 298)
        {
            gifplayer.Preview = true;
        }
        Count2++;

        // The first frame ends with Count2 at 1, so the 300th frame reaches 300 and loads
        // TitleScene; the counters and the static Clicflag are reset first because static fields
        // outlive the scene.
        if (Count2 == 300)
        {
            ButonClicflag3 = false;
            Count2 = 0;
            Status.Clicflag = false;
            SceneManager.LoadScene("TitleScene");
        }

    }
    /// <summary>
    /// When Count1 reaches 120 it goes back to 0 and the menu closes through Buton2Update.
    /// </summary>
    private void ButonUpdate1()
    {
        ColorSetSR(s1.GetComponent<SpriteRenderer>());
        if (Count1 < 120)
        {
            Count1++;
        }
        if (Count1 >= 120)
        {
            Count1 = 0;
            Buton2Update();
        }
    }
    /// <summary>
    /// A Botan11 click here closes the menu in place of the general close check, which MenuUpdate
    /// skips while Butonflag3 is set.
    /// </summary>
    private void ButonUpdate2()
    {
        VolumeUpdate();

        if (ClicEvent() == "Botan11")
        {
            ButonClicflag1 = true;
        }

        if (ButonClicflag1)
        {
            Buton2Update();
        }
    }
    private void MenuUpdate()
    {
        // First frame after opening: shows the backgrounds and brings Buton2, 3, 5 and 6 into the
        // menu layout.
        if (Initflag1)
        {
            ColorSetSR(bg1.GetComponent<SpriteRenderer>());
            ColorSetSR(bg2.GetComponent<SpriteRenderer>());
            Buton2.transform.position = new Vector3(7.8f, 4.4f, 0);
            Buton3.transform.position = new Vector3(0, 2.5f, 0);
            Buton5.transform.position = new Vector3(0, 0f, 0);
            Buton6.transform.position = new Vector3(0, -2.5f, 0);

            Initflag1 = false;
        }

        // Cleared every frame while the menu is open, so the day and money labels stay blank until
        // Buton2Update sets it again.
        Status.Menuflag = false;

        //关闭界面ボタン

        if (!Butonflag3)
        {
            if (ClicEvent() == "Botan11")
            {
                ButonClicflag1 = true;
            }
        }

        if (ButonClicflag1)
        {
            Buton2Update();
        }

        //进度1

        if (!Butonflag2)
        {
            if (ClicEvent() == "Botan12")
            {
                ButonClicflag2 = true;
            }
        }
        else
        {
            ButonUpdate1();
        }

        if (ButonClicflag2)
        {
            Buton1Update();
        }


        //音量
        if (!Butonflag3)
        {
            if (ClicEvent() == "Botan13")
            {
                Buton3Update();
            }
        }
        else
        {
            ButonUpdate2();
        }

        //分辨率设置
        if (!Butonflag4)
        {
            if (ClicEvent() == "Botan14")
            {
                Buton4Update();
            }
        }
        else
        {
            ResUpdate();
        }

        //游戏终了
        if (!ButonClicflag3)
        {
            // Once the quit request is latched, further Botan15 clicks are ignored and
            // Buton5Update runs every frame until the scene loads.
            if (ClicEvent() == "Botan15")
            {
                ButonClicflag3 = true;
            }
        }

        if (ButonClicflag3)
        {
            Buton5Update();
        }
    }
    private void VolumeUpdate()
    {

    }
    /// <summary>
    /// Each choice moves resbg to its row, stores 0, 1 or 2 in Status.Nowres, applies the size and
    /// calls SettingSave1; only Botan18 requests full screen.
    /// </summary>
    private void ResUpdate()
    {
        if (ClicEvent() == "Botan16")
        {
            resbg.transform.position = new Vector3(-5.7f, 2.1f, 0);
            Status.Nowres = 0;
            All = false;
            Screen.SetResolution(res1x, res1y, All);
            status.SettingSave1();

        }
        if (ClicEvent() == "Botan17")
        {
            resbg.transform.position = new Vector3(-5.7f, 0f, 0);
            Status.Nowres = 1;
            All = false;
            Screen.SetResolution(res2x, res2y, All);
            status.SettingSave1();
        }
        if (ClicEvent() == "Botan18")
        {
            resbg.transform.position = new Vector3(-5.7f, -2.1f, 0);
            All = true;
            Status.Nowres = 2;
            Screen.SetResolution(res2x, res2y, All);
            status.SettingSave1();
        }
    }
}

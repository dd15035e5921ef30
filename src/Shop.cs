/*
 * Runs a click-driven shop that sells HP items for 5000 money. Update applies the hidden layout,
 * opens on a Botan6 click when Status.Clicflag is free, shows the item, and on a RawImage2 click
 * shows the purchase buttons. Botan7 either subtracts 5000 from Status.SettingSaveData2 and adds
 * an item or shows the not-enough-money message. Botan8 or Botan9 close the shop through
 * ButonUpdate2, which clears every flag and Status.Clicflag.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    [SerializeField] private GameObject Botan1;
    [SerializeField] private GameObject bg1;
    [SerializeField] private GameObject hp;
    [SerializeField] private GameObject h1;
    [SerializeField] private GameObject h2;
    [SerializeField] private GameObject Botan2;
    [SerializeField] private GameObject Botan3;
    [SerializeField] private GameObject Botan4;
    [SerializeField] private Camera _camera;
    bool Init = true;
    private GameObject Object1;

    /// <summary>
    /// Butonflag1 means the shop is open, Butonflag2 that the item was chosen, Butonflag3 that
    /// closing was requested, Butonflag4 that purchase was clicked and Butonflag5 that a mouse
    /// press followed the message.
    /// </summary>
    private bool Butonflag1 = false;
    private bool Butonflag2 = false;
    private bool Butonflag3 = false;
    private bool Butonflag4 = false;
    private bool Butonflag5 = false;

    /// <summary>
    /// Frames counted after Butonflag5 before a held mouse button may close the shop.
    /// </summary>
    private int Count1 = 0;

    void Start()
    {
    }
    private void ColorReset(RawImage rawimage)
    {
        Color c = rawimage.color;
        rawimage.color = new Color(c.r, c.g, c.b, 0);
    }
    private void ColorResetSR(SpriteRenderer sp)
    {
        Color c = sp.color;
        sp.color = new Color(c.r, c.g, c.b, 0);
    }
    private void ColorSet(RawImage rawimage)
    {
        Color c = rawimage.color;
        rawimage.color = new Color(c.r, c.g, c.b, 1);
    }
    private void ColorSetSR(SpriteRenderer sp)
    {
        Color c = sp.color;
        sp.color = new Color(c.r, c.g, c.b, 1);
    }

    /// <summary>
    /// Hidden layout: alpha 0 on the backdrop and every shop sprite, with Botan2 to Botan4 parked
    /// at x 12 and hp at y 8.9.
    /// </summary>
    private void Reset()
    {
        ColorReset(bg1.GetComponent<RawImage>());
        ColorResetSR(hp.GetComponent<SpriteRenderer>());
        ColorResetSR(h1.GetComponent<SpriteRenderer>());
        ColorResetSR(h2.GetComponent<SpriteRenderer>());
        ColorResetSR(Botan2.GetComponent<SpriteRenderer>());
        ColorResetSR(Botan3.GetComponent<SpriteRenderer>());
        ColorResetSR(Botan4.GetComponent<SpriteRenderer>());
        Botan2.transform.position = new Vector3(12f, 3.2f, 0);
        Botan3.transform.position = new Vector3(12f, 1.9f, 0);
        Botan4.transform.position = new Vector3(12f, 4.5f, 0);
        hp.transform.position = new Vector3(8.4f, 8.9f, 0);
    }
    /// <summary>
    /// Same hit test as in Menu: the object name on the frame the button goes down, else a single
    /// space.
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

    private void Buton1Update()
    {
        if (ClicEvent() == "Botan6")
        {
            Butonflag1 = true;
            Status.Clicflag = true;
        }
    }
    /// <summary>
    /// Runs every frame while an item is chosen; Botan7 only sets Butonflag4 and Update performs
    /// the purchase, while Botan8 resets the shop at once.
    /// </summary>
    private void hpUpdate()
    {
        ColorSetSR(h1.GetComponent<SpriteRenderer>());
        ColorSetSR(Botan2.GetComponent<SpriteRenderer>());
        Botan2.transform.position = new Vector3(2.9f, -3.2f, 0);
        ColorSetSR(Botan3.GetComponent<SpriteRenderer>());
        Botan3.transform.position = new Vector3(5f, -3.2f, 0);
        if (ClicEvent() == "Botan7")
        {
            Butonflag4 = true;

        }

        if (ClicEvent() == "Botan8")
        {
            ButonUpdate2();
        }
    }
    /// <summary>
    /// Runs after hpUpdate in the same frame, so it hides again what hpUpdate showed, leaving bg1
    /// and message h2. Its mouse-down test sees the press of the Botan7 click, so Butonflag5 is set
    /// on that very frame.
    /// </summary>
    private void NoMoney()
    {
        ColorSet(bg1.GetComponent<RawImage>());
        ColorSetSR(h2.GetComponent<SpriteRenderer>());

        ColorResetSR(hp.GetComponent<SpriteRenderer>());
        hp.transform.position = new Vector3(8.4f, 8.9f, 0);
        ColorResetSR(h1.GetComponent<SpriteRenderer>());

        ColorResetSR(Botan2.GetComponent<SpriteRenderer>());
        ColorResetSR(Botan3.GetComponent<SpriteRenderer>());
        Botan2.transform.position = new Vector3(12f, 3.2f, 0);
        Botan3.transform.position = new Vector3(12f, 1.9f, 0);
        if (Input.GetKey(KeyCode.Mouse0))
        {
            if (Input.GetMouseButtonDown(0))
            {
                Butonflag5 = true;
            }
        }

    }
    private void Butan4Update()
    {
        if (ClicEvent() == "Botan9")
        {
            Butonflag3 = true;

        }
    }
    private void ButonUpdate1()
    {

        ColorSet(bg1.GetComponent<RawImage>());
        ColorSetSR(hp.GetComponent<SpriteRenderer>());
        hp.transform.position = new Vector3(0, 0, 0);
        ColorSetSR(Botan4.GetComponent<SpriteRenderer>());
        Botan4.transform.position = new Vector3(5.3f, 3.3f, 0);
        if (ClicEvent() == "RawImage2")
        {
            Butonflag2 = true;
        }
    }
    private void ButonUpdate2()
    {
        // Clears every flag and Count1 and frees Status.Clicflag so the menu or the shop can open
        // again.
        Butonflag1 = false;
        Butonflag2 = false;
        Butonflag3 = false;
        Butonflag4 = false;
        Butonflag5 = false;
        Count1 = 0;
        Status.Clicflag = false;
        Reset();

    }
    /// <summary>
    /// Example: 12000 money becomes 7000 and NowHPitem rises by one; Update calls this only when
    /// money is at least 5000, so the result is never negative.
    /// </summary>
    private void ButonUpdate3()
    {
        Status.SettingSaveData2 -= 5000;
        Status.NowHPitem++;

    }
    /// <summary>
    /// Tests the button being held rather than pressed, so any press or hold after the wait closes
    /// the shop.
    /// </summary>
    private void ButonUpdate4()
    {
        if (Input.GetKey(KeyCode.Mouse0))
        {
            ButonUpdate2();

        }
    }
    void Update()
    {
        if (Init)
        {
            Reset();
            Init = false;
        }

        if (!Butonflag1)
        {
            if (!Status.Clicflag)
            {
                Buton1Update();
            }
        }
        else
        {
            ButonUpdate1();
        }

        // Butonflag4 is cleared right after the purchase, so each Botan7 click buys exactly one
        // item.
        if (Butonflag2)
        {
            if (Status.SettingSaveData2 >= 5000)
            {
                hpUpdate();
                if (Butonflag4)
                {
                    ButonUpdate3();
                    Butonflag4 = false;
                }
            }
            else
            {
                hpUpdate();
                if (Butonflag4)
                {
                    NoMoney();
                    if (Butonflag5)
                    {
                        // Butonflag5 is set on the Botan7 frame, so Count1 is 1 then and reaches
                        // 30 twenty-nine frames later, when ButonUpdate4 starts checking the
                        // mouse.
                        if (Count1 < 30)
                        {
                            Count1++;
                        }
                        if (Count1 >= 30)
                        {
                            ButonUpdate4();
                        }
                    }
                }
            }

        }
        // Botan9 only sets Butonflag3; the reset in ButonUpdate2 follows on the next frame.
        if (!Butonflag3)
        {
            Butan4Update();
        }
        else
        {
            ButonUpdate2();

        }
    }
}

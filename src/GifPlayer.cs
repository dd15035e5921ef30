/*
 * Plays a frame sequence on the RawImage found by the name in Name while Preview is true, and
 * hides that image (alpha 0) while Preview is false. Callers only set Preview true; the first
 * Update sets it false.
 */
using UnityEngine;
using UnityEngine.UI;

public class GifPlayer : MonoBehaviour
{
    public Texture2D[] Texture;
    public string Name;
    public bool Preview;
    public float frame;
    public float Alpha;
    private RawImage rawimage;

    public bool Init=true;

    private bool Loadflag1=true;
    private bool Loadflag2=true;

    void Start()
    {

    }

    void Update()
    {
        if(Init)
        {
            Loadflag1=true;
            Loadflag2=true;
            Preview=false;
            Init=false;
        }
        if(Preview==true)
        {
            // Frame index from game time. With frame 10, 8 textures and Time.time 2.35, time is
            // 23.5 % 8 = 7.5, so texture 7 is shown.
            float time = Time.time * frame;
            time = time % Texture.Length;
            if(Loadflag2)
            {
                rawimage = GameObject.Find(Name).GetComponent<RawImage>();
                Loadflag2=false;
            }
            rawimage.texture = Texture[(int)time];
            Color color = rawimage.color;
            rawimage.color = new Color(color.r,color.g, color.b, Alpha);
        }
        else
        {   
            if(Loadflag1)
            {
                rawimage = GameObject.Find(Name).GetComponent<RawImage>();
                Loadflag1=false;
            }
            Color color = rawimage.color;
            rawimage.color = new Color(color.r,color.g, color.b, 0);
        }
    }
}

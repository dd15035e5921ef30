/*
 * Shows Status.SettingSaveData2 in a TextMeshPro label while Status.Menuflag is set, and a single
 * space otherwise; on the first frame the 0 is overwritten the same frame.
 */
using UnityEngine;
using TMPro;

public class Money : MonoBehaviour
{
        [SerializeField]
        private TMP_Text textmeshpro;
        private bool Init = true;

        private void Start()
        {

        }

        private void Update()
        {
                if (textmeshpro == null)
                {
                        return;
                }
                if (Init)
                {
                        textmeshpro.SetText("0");
                        Init = false;
                }
                if (Status.Menuflag)
                {
                        textmeshpro.SetText(Status.SettingSaveData2.ToString());
                }
                else
                {
                        textmeshpro.SetText(" ");
                }
        }
}

/*
 * Shows Status.NowDay in a TextMeshPro label while Status.Menuflag is set, and a blank otherwise.
 */
using UnityEngine;
using TMPro;

public class Nisuu : MonoBehaviour
{
        [SerializeField]
        private TMP_Text textmeshpro;
        /// <summary>
        /// Static, so the starting text 1 is written once per run by whichever instance updates
        /// first, and not again after a scene reload.
        /// </summary>
        private static bool Init = true;
        public bool Displayflag = true;
        private Status status;
        private bool Init1 = true;

        private void Start()
        {
                
        }

        void NextDay()
        {
                Status.NowDay++;
        }

        private void Update()
        {

                if (textmeshpro == null)
                {
                        return;
                }
                if (Init)
                {
                        textmeshpro.SetText("1");
                        Init = false;
                }
                // Each instance sets Menuflag once on its first update, so the labels are visible
                // when its scene starts.
                if (Init1)
                {
                        Status.Menuflag = true;
                        Init1 = false;
                }
                if (Status.Menuflag)
                {
                        textmeshpro.SetText(Status.NowDay.ToString());
                }
                else
                {
                        textmeshpro.SetText(" ");
                }
        }
}

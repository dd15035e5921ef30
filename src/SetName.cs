/*
 * Writes the public Name string into a TextMeshPro label every frame, so a change to Name shows on
 * the next frame; flag only marks the first frame, when the text is written twice.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class SetName : MonoBehaviour
{
        [SerializeField]
        private TMP_Text textmeshpro1;
        private int flag = 0;
        public string Name = " ";
        void Start()
        {

        }

        void Update()
        {
                if (textmeshpro1 == null)
                {
                        return;
                }
                if (flag == 0)
                {
                        textmeshpro1.SetText(Name);
                        flag = 1;
                }
                if (flag == 1)
                {
                        textmeshpro1.SetText(Name);
                }
        }

}

/*
 * Debug overlay that survives scene loads and draws the current PayControlJsonData.useDefault
 * value as a red label in the top-left corner.
 */
using UnityEngine;

namespace SolbeTro
{
    public class TmpScript : MonoBehaviour
    {

        void Start()
        {
            DontDestroyOnLoad(gameObject);
        }

        void OnGUI()
        {
            // These lines change the shared GUI.skin, so other labels drawn with it also become
            // red and size 20.
            GUI.skin.label.normal.textColor = new Color(1, 0, 0, 1);
            GUI.skin.label.fontSize = 20;
            GUI.Label(new Rect(10, 10, 2000, 200), "IsUseDefaultData:" + PayControlJsonData.useDefault);
        }

    }
}

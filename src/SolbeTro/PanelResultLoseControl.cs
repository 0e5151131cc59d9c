/*
 * Panel shown when a level is lost. Each time it is turned on it plays the lose sound, and its
 * button, hooked in Awake, loads the SelectLevelUI scene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
    /// <summary>
    /// 关卡失败界面：返回选关
    /// </summary>
    public class PanelResultLoseControl : MonoBehaviour
    {
        private Button button;

        void Awake()
        {
            button = transform.Find("Panel/Button").GetComponent<Button>();
            EventTriggerListener.Get(button.gameObject).onClick += TouchButton;
        }

        public void Show(bool isShow)
        {
            transform.gameObject.SetActive(isShow);
            // Only showing plays the sound; Show(false) hides the panel silently.
            if (isShow)
            {
                AudioManger.Instance.PlaySound(AudioManger.SoundName.UI_Lose);
            }
        }

        private void TouchButton(GameObject go)
        {
            LoadSceneManager.LoadScene(LoadingType.type_UIScene, "SelectLevelUI");
        }
    }
}

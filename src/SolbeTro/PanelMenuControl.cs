/*
 * In-game pause menu. Awake hooks the Continue and Back buttons found under "Panel". Continue
 * hides the menu and resumes the game through GameController. Back leaves the fight and loads the
 * UI scene that matches the current fight type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
    /// <summary>
    /// 游戏内暂停菜单：继续游戏，或返回当前模式的界面
    /// </summary>
    public class PanelMenuControl : MonoBehaviour
    {
        private Button buttonContinue;
        private Button buttonBack;

        void Awake()
        {
            // Both paths must exist under this object. If either is missing, Find returns null and
            // the GetComponent call on it throws.
            buttonContinue = transform.Find("Panel/ButtonContinue").GetComponent<Button>();
            buttonBack = transform.Find("Panel/ButtonBack").GetComponent<Button>();
            EventTriggerListener.Get(buttonContinue.gameObject).onClick += TouchContinue;
            EventTriggerListener.Get(buttonBack.gameObject).onClick += TouchBack;
        }

        public void Show(bool isShow)
        {
            transform.gameObject.SetActive(isShow);
        }

        private void TouchContinue(GameObject go)
        {
            Show(false);
            GameController.Instance.ResumeGame();
        }

        private void TouchBack(GameObject go)
        {
            // overLess goes to BuyPlayUI and findGem goes to FindGemUI. Every other fight type
            // falls through to SelectLevelUI.
            switch (GlobalVarMgr.CurFightType)
            {
                case FightType.overLess:
                    LoadSceneManager.LoadScene(LoadingType.type_UIScene, "BuyPlayUI");
                    break;
                case FightType.findGem:
                    LoadSceneManager.LoadScene(LoadingType.type_UIScene, "FindGemUI");
                    break;
                default:
                    LoadSceneManager.LoadScene(LoadingType.type_UIScene, "SelectLevelUI");
                    break;
            }
        }
    }
}

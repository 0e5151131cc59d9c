/*
 * Result panel for the treasure hunt. Awake finds the score text, gold text and button under the
 * child "Panel" and hooks the button. Show turns the panel on or off; when it turns on, it loads
 * the result into a ResultInfo and writes the score and gold. The button loads the FindGemUI
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
    /// <summary>
    /// 寻宝结算界面：分数、金币，返回寻宝界面
    /// </summary>
    public class PanelFindGemControl : MonoBehaviour
    {
        private Text textScore;
        private Text textGold;
        private Button button;

        private ResultInfo info = new ResultInfo();

        void Awake()
        {
            GameObject go = transform.Find("Panel").gameObject;
            textScore = go.transform.Find("TextScore").GetComponent<Text>();
            textGold = go.transform.Find("TextGold").GetComponent<Text>();
            button = go.transform.Find("Button").GetComponent<Button>();
            EventTriggerListener.Get(button.gameObject).onClick += TouchButton;
        }

        public void Show(bool isShow)
        {
            // The panel is activated before the texts are written. If it has never been active and
            // its parents are active, Awake runs during this call and sets the fields used below.
            transform.gameObject.SetActive(isShow);
            if (isShow)
            {
                // The result is loaded again on every Show, so the texts come from the latest load
                // and not from an earlier one.
                info.LoadInfoForFindGem();
                textScore.text = info.score.ToString();
                textGold.text = info.gold.ToString();
            }
        }

        private void TouchButton(GameObject go)
        {
            LoadSceneManager.LoadScene(LoadingType.type_UIScene, "FindGemUI");
        }
    }
}

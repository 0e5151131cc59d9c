/*
 * Fills and animates the endless-mode result screen. Show loads a ResultInfo, writes its amounts
 * and percentages into texts, and runs a timed sequence: it reveals the item list, counts score
 * and metres down to zero while experience and trophies count up, grows the ranking badge, and
 * finally credits experience. The bottom button credits experience if that has not happened yet,
 * then loads the BuyPlayUI scene. The isExpAdded flag stops the button from crediting a second
 * time.
 */
using CustomET;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;


namespace SolbeTro
{
    public class EndlessInfo
    {

    }
    /// <summary>
    /// 无尽结算界面ui
    /// </summary>
    public class PanelEndlessControl : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the most recently awakened instance.
        /// </summary>
        public static PanelEndlessControl Instance;

        /// <summary>
        /// 分数
        /// </summary>
        private GameObject nodeScore;
        /// <summary>
        /// 米数
        /// </summary>
        private GameObject nodeMetre;
        private Text textScore;
        private Text textScorePercent;
        private Text textMetre;
        private Text textMetrePercent;

        /// <summary>
        /// 物品列表
        /// </summary>
        private GameObject layoutItem;
        private Text textGold;
        private Text textExp;
        private Text textTrophy;

        private Text textGoldPercent;
        private Text textExpPercent;
        private Text textTrophyPercent;

        /// <summary>
        /// 超越
        /// </summary>
        private Image imgTranscend;
        private Text textRankingPercent;
        private int rankingPercent;

        private Button button;

        private ResultInfo info = new ResultInfo();
        private bool isExpAdded;

        void Awake()
        {
            Instance = this;

            GameObject go = transform.Find("Panel").gameObject;

            nodeScore = go.transform.Find("NodeScore").gameObject;
            nodeMetre = go.transform.Find("NodeMetre").gameObject;
            textScore = nodeScore.transform.Find("TextScore").GetComponent<Text>();
            textScorePercent = nodeScore.transform.Find("TextScorePercent").GetComponent<Text>();
            textMetre = nodeMetre.transform.Find("TextMetre").GetComponent<Text>();
            textMetrePercent = nodeMetre.transform.Find("TextMetrePercent").GetComponent<Text>();

            imgTranscend = go.transform.Find("ImageChaoYue").GetComponent<Image>();
            textRankingPercent = imgTranscend.transform.Find("TextTranscend").GetComponent<Text>();

            layoutItem = go.transform.Find("LayoutItem").gameObject;
            textGold = layoutItem.transform.Find("ItemGold/Text").GetComponent<Text>();
            textExp = layoutItem.transform.Find("ItemExp/Text").GetComponent<Text>();
            textTrophy = layoutItem.transform.Find("ItemTrophy/Text").GetComponent<Text>();
            textGoldPercent = layoutItem.transform.Find("ItemGold/TextPercent").GetComponent<Text>();
            textExpPercent = layoutItem.transform.Find("ItemExp/TextPercent").GetComponent<Text>();
            textTrophyPercent = layoutItem.transform.Find("ItemTrophy/TextPercent").GetComponent<Text>();
            // Starts the ranking badge at zero scale so the animation can grow it to full size.
            imgTranscend.transform.localScale = new Vector2(0, 0);

            button = go.transform.Find("Button").GetComponent<Button>();
            // Bound to onDown rather than onClick, unlike the death panel's buttons.
            EventTriggerListener.Get(button.gameObject).onDown += TouchButton;
        }

        /// <summary>
        /// 设置信息
        /// </summary>
        public void setInfo()
        {
            // Rows 0 to 4 of listPlusEndless are score, metres, gold, experience and trophies.
            // Column 0 holds the amount and column 1 a fraction shown as a percentage, so 0.25
            // becomes "25%".
            info.LoadInfoForEndless();

            textScore.text = info.listPlusEndless[0][0].ToString();
            textMetre.text = info.listPlusEndless[1][0].ToString();
            textGold.text = info.listPlusEndless[2][0].ToString();
            textExp.text = info.listPlusEndless[3][0].ToString();
            textTrophy.text = info.listPlusEndless[4][0].ToString();

            textScorePercent.text = (info.listPlusEndless[0][1] * 100).ToString() + "%";
            textMetrePercent.text = (info.listPlusEndless[1][1] * 100).ToString() + "%";
            textGoldPercent.text = (info.listPlusEndless[2][1] * 100).ToString() + "%";
            textExpPercent.text = (info.listPlusEndless[3][1] * 100).ToString() + "%";
            textTrophyPercent.text = (info.listPlusEndless[4][1] * 100).ToString() + "%";

            textRankingPercent.text = (info.rankingPercent * 100).ToString() + "%";

        }
        void Start()
        {

        }
        public void Show(bool isShow)
        {
            transform.gameObject.SetActive(isShow);

            if (isShow)
            {
                setInfo();
                // setInfo runs first, so the texts hold their final values before the animation
                // rewrites them.
                StartCoroutine(ResultEndlessAnimation());
            }
            else
            {
                StopCoroutine("ResultEndlessAnimation");
            }
        }

        private void TouchButton(GameObject go)
        {
            if (go == button.gameObject)
            {
                // Credits experience only if it has not been credited yet, so pressing before the
                // sequence ends still grants it once.
                if (!isExpAdded) AddExp();
                LoadSceneManager.LoadScene(LoadingType.type_UIScene, "BuyPlayUI");
            }
        }


        /// <summary>
        /// 动画
        /// </summary>
        private IEnumerator ResultEndlessAnimation()
        {
            nodeScore.SetActive(true);
            nodeMetre.SetActive(true);
            layoutItem.SetActive(false);
            // Keeps the item list hidden for one second while score and metres show.
            yield return new WaitForSeconds(1);
            layoutItem.SetActive(true);

            // Hides children from index 1 of every item from index 1, leaving item 0 and each
            // item's first child visible. Half a second later the loop below shows them again.
            for (int i = 0; i < layoutItem.transform.childCount; i++)
            {
                if (i > 0)
                {
                    GameObject goItem = layoutItem.transform.GetChild(i).gameObject;
                    for (int j = 0; j < goItem.transform.childCount; j++)
                    {
                        if (j > 0)
                        {
                            GameObject go = goItem.transform.GetChild(j).gameObject;
                            go.SetActive(false);
                        }
                    }
                }
            }
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < layoutItem.transform.childCount; i++)
            {
                if (i > 0)
                {
                    GameObject goItem = layoutItem.transform.GetChild(i).gameObject;
                    for (int j = 0; j < goItem.transform.childCount; j++)
                    {
                        if (j > 0)
                        {
                            GameObject go = goItem.transform.GetChild(j).gameObject;
                            go.SetActive(true);
                        }
                    }
                }
            }

            // Score and metres tween from their amounts down to 0 over two seconds, while
            // experience and trophies tween from 0 up to theirs. Gold is not animated and keeps
            // its setInfo text.
            float numScore = info.listPlusEndless[0][0];
            Tween t1 = DOTween.To(() => { return numScore; }, x => numScore = x, 0, 2);
            // Each update truncates the tweened float to an int before writing it, so 12.7 shows
            // as 12.
            t1.OnUpdate(() => UpdateScore((int)numScore));

            float numMetre = info.listPlusEndless[1][0];
            Tween t2 = DOTween.To(() => { return numMetre; }, x => numMetre = x, 0, 2);
            t2.OnUpdate(() => UpdateMetre((int)numMetre));

            float numExp = 0;
            Tween t3 = DOTween.To(() => { return numExp; }, x => numExp = x, info.listPlusEndless[3][0], 2);
            t3.OnUpdate(() => UpdateExp((int)numExp));

            float numTrophy = 0;
            Tween t4 = DOTween.To(() => { return numTrophy; }, x => numTrophy = x, info.listPlusEndless[4][0], 2);
            t4.OnUpdate(() => UpdateTrophy((int)numTrophy));

            // Waits for the two-second tweens to finish before the sound and the badge.
            yield return new WaitForSeconds(2);

            AudioManger.Instance.PlaySound(AudioManger.SoundName.UI_PassLast);

            imgTranscend.gameObject.SetActive(true);
            Tween t5 = imgTranscend.transform.DOScale(new Vector3(1, 1, 1), 1);

            // The score and metre nodes are hidden once the ranking badge starts growing.
            nodeScore.SetActive(false);
            nodeMetre.SetActive(false);

            // Credits experience at the end of the sequence without checking isExpAdded.
            AddExp();

        }

        /// <summary>
        /// 增加经验
        /// </summary>
        private void AddExp()
        {
            // Adds info.exp to the saved total and saves the result: 90 stored plus 20 gives 110.
            // It then derives the account level from that total and saves the level too. A changed
            // level shows gift 5.
            isExpAdded = true;
            int addExp = info.exp;
            int exp = Singleton<DBMgr>.Instance.GetGameInfo("GameExp").ToInt();
            int count = exp + addExp;
            int curLevel = Singleton<DBMgr>.Instance.GetGameInfo("GameLevel").ToInt();
            Singleton<DBMgr>.Instance.SaveGameInfo("GameExp", count.ToString());
            int level = 0;
            float plus = 0;
            Singleton<AccountLevelModel>.Instance.GetLevelAndPrecent(count, ref level,ref plus);
            Singleton<DBMgr>.Instance.SaveGameInfo("GameLevel", level.ToString());

            // Compares with the level read before saving, so only a level change opens the gift.
            if ( curLevel != level)
            {
                GameUIControl.Instance.ShowGift(5);
            }
            
        }

        void UpdateScore(int num)
        {
            textScore.text = num.ToString();
        }

        void UpdateMetre(int num)
        {
            textMetre.text = num.ToString();
        }

        void UpdateExp(int num)
        {
            textExp.text = num.ToString();
        }

        void UpdateTrophy(int num)
        {
            textTrophy.text = num.ToString();
        }

    }
}

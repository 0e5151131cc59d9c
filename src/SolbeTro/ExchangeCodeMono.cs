/*
 * Handles exchange code entry. The bound context holds the typed text. The panel's confirm handler
 * normalises that text, validates it with ExchangeCodeTool, grants the configured award bundle and
 * records the code. Any failure shows an error label that floats up and then hides.
 */
using CustomET;
using System.Collections.Generic;
using UnityEngine;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine.UI;
using DG.Tweening;
using Slash.Unity.DataBind.Core.Data;

namespace SolbeTro
{
    public class ExchangeCodeContext : Context
    {
        /// <summary>
        /// Data Bind property behind enterText, so the input field and the code read the same
        /// value.
        /// </summary>
        private readonly Property<string> enterTextProperty = new Property<string>();

        public string enterText
        {
            get { return this.enterTextProperty.Value; }
            set { this.enterTextProperty.Value = value; }
        }


        /// <summary>
        /// Only logs the entered text; the panel's own ClickSureBtn does the redeeming.
        /// </summary>
        public void ClickSureBtn()
        {
            Debug.LogWarning(this.enterText);
        }
    }

    public class ExchangeCodeMono : UIBoxMono
    {
        public Transform errorTf;

        public ContextHolder contextHolder;

        public void ClickSureBtn()
        {
            // Dashes and spaces are removed and letters lowered, so 'AB12-CD34' becomes
            // 'ab12cd34'. After that, any character outside a to z and 0 to 9 makes the code fail.
            ExchangeCodeContext context = contextHolder.Context as ExchangeCodeContext;
            string code = context.enterText ?? string.Empty;
            code = code.Replace("-", string.Empty);
            code = code.Replace(" ", string.Empty);
            code = code.ToLower();

            for (int i = 0; i < code.Length; i++)
            {
                if (!CheckInputWordIsOK(code[i]))
                {
                    ShowErrorText();
                    return;
                }
            }

            // These defaults make every code that is not 16 characters long, including an empty
            // one, fail without calling ExchangeCodeTool.
            bool flag1 = false; //激活码是否存在
            bool flag2 = true;  //玩家是否已经领取过本类型的激活码

            if (code.Length == 16)
            {
                flag1 = ExchangeCodeTool.CheckExchangeCode(code);
                flag2 = ExchangeCodeTool.CheckPlayerHasGetOneTypeCode(code);
            }

            if (!flag1 || flag2)
            {
                ShowErrorText();
            }
            else
            {
                List<int> itemIds = new List<int>();
                List<int> valueList = new List<int>();
                int awardType = ExchangeCodeTool.GetAwardType(code);

                Dictionary<int, Dictionary<string, string>> exchangeCodeAwardDict = DBMgr.Instance.GetConfigDic("ExchangeCodeAward");
                // The award type selects a row of the ExchangeCodeAward config. Its Awards text
                // holds '|'-separated 'itemId,count' pairs, and each pair is granted at once.
                string awards = exchangeCodeAwardDict[awardType]["Awards"];

                UnityEngine.Debug.LogWarning("awards:" + awards);
                for (int i = 0; i < awards.Split('|').Length; i++)
                {
                    string str = awards.Split('|')[i];
                    string[] info = str.Split(',');

                    int itemType = info[0].ToInt();
                    int value = info[1].ToInt();
                    itemIds.Add(itemType);
                    valueList.Add(value);
                    ItemUtil.Add(itemType, value);
                }

               
                // Redeemed codes are kept as one '|'-joined string; the first code is stored with
                // no separator.
                string oldV = DBMgr.Instance.GetGameInfo("ExchangeCodes");
                if (oldV == string.Empty)
                {
                    oldV = code;
                }
                else
                {
                    oldV = oldV + "|" + code;
                }
                DBMgr.Instance.SaveGameInfo("ExchangeCodes", oldV);

                MonoSingletonBase<UIControllerMono>.Instance.AwardsMono.Show(itemIds, valueList, true, 2f, null, true);
            }


        }

        bool CheckInputWordIsOK(char word)
        {
            if (word >= 'a' && word <= 'z')
                return true;
            if (word >= '0' && word <= '9')
                return true;

            return false;
        }

        /// <summary>
        /// Resets the label to its origin, slides it to local Y 160 over one second, then puts it
        /// back and hides it, so repeated errors start from the same spot.
        /// </summary>
        void ShowErrorText()
        {
            errorTf.gameObject.SetActive(true);
            RectTransform errorRT = errorTf.GetComponent<RectTransform>();
            errorRT.DOKill();
            errorRT.anchoredPosition = Vector2.zero;
            errorRT.DOLocalMoveY(160, 1f).OnComplete(delegate
            {
                errorRT.anchoredPosition = Vector2.zero;
                errorTf.gameObject.SetActive(false);
            });
        }
        
    }
}

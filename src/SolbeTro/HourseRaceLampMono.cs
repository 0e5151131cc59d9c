/*
 * Builds a scrolling text ticker. On enable it clears old children and spawns two prefab items,
 * each showing a random line from the HourseRaceLamp table. Linear tweens move them left, and each
 * wraps back to the right edge with new text. With width 454 and 4 seconds per width, item one
 * starts at 0 and item two at 454, so they stay 454 apart and one wraps as the other reaches the
 * center. OnDisable kills both tweens by target.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SolbeTro
{
    public class HourseRaceLampMono : MonoBehaviour
    {
        Transform t1;
        Transform t2;
        public void OnEnable()
        {
            // Removes the items from an earlier enable before new ones are made.
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
            GameObject prefab = Resources.Load("Prefabs/HourseRaceLampItem") as GameObject;
            float eachSpeed = 4;
            float eachWidth = 454;
            GameObject go = GameObject.Instantiate(prefab);
            go.GetComponent<Text>().text = RandomTxt();
            t1 = go.transform;
            t1.SetParent(transform);
            t1.localPosition = Vector3.zero;
            t1.localScale = Vector3.one;
            RectTransform rt1 = go.GetComponent<RectTransform>();
            // The first item needs only one width to reach the left edge. After that it jumps to
            // +454 and joins the same endless two-width loop as the second item.
            t1.DOBlendableLocalMoveBy(new Vector3(-eachWidth, 0, 0), eachSpeed).SetEase(Ease.Linear).OnComplete(delegate
            {
                rt1.anchoredPosition = new Vector2(eachWidth, 0);
                go.GetComponent<Text>().text = RandomTxt();
                t1.DOBlendableLocalMoveBy(new Vector3(-2 * eachWidth, 0, 0), eachSpeed * 2).SetEase(Ease.Linear).OnStepComplete(delegate
                {
                    // At the end of each loop the item snaps back to the right edge and gets new
                    // text.
                    rt1.anchoredPosition = new Vector2(eachWidth, 0);
                    go.GetComponent<Text>().text = RandomTxt();
                }).SetLoops(-1);
            });
            GameObject go2 = GameObject.Instantiate(prefab);
            go2.GetComponent<Text>().text = RandomTxt();
            t2 = go2.transform;
            t2.SetParent(transform);
            t2.localPosition = Vector3.zero;
            t2.localScale = Vector3.one;
            RectTransform rt2 = go2.GetComponent<RectTransform>();
            rt2.anchoredPosition = new Vector2(eachWidth, 0);
            go2.GetComponent<Text>().text = RandomTxt();
            t2.DOBlendableLocalMoveBy(new Vector3(-2 * eachWidth, 0, 0), eachSpeed * 2).SetEase(Ease.Linear).OnStepComplete(delegate
            {
                rt2.anchoredPosition = new Vector2(eachWidth, 0);
                go2.GetComponent<Text>().text = RandomTxt();
            }).SetLoops(-1);
        }

        void OnDisable()
        {
            DG.Tweening.DOTween.Kill(t1);
            DG.Tweening.DOTween.Kill(t2);
        }

        string RandomTxt()
        {
            var dic = Singleton<DBMgr>.Instance.GetConfigDic("HourseRaceLamp");
            // Random.Range with ints excludes the top value, so idx runs from 1 to Count. This
            // assumes the table keys run from 1 to Count with no gaps. The table is read from the
            // database on every call.
            int idx = Random.Range(0, dic.Count) + 1;
            var txtDic = dic[idx];
            return txtDic["Desc"];
        }
    }
}

/*
 * Shows a boss health bar as a row of heart images with an "X" count label, and drains the hearts
 * with a tween as damage arrives. Awake caches the child objects, builds four sprite paths and
 * hides the object. Show rebuilds one heart per life, each standing for an equal share of HP.
 * SetHp tweens the shown HP toward the new value, and each tween step calls UpdateScore to fill
 * the last heart and remove hearts that reach zero. Show must run before SetHp, since the
 * per-heart HP and the heart list both come from Show.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using SolbeTro;
using UnityEngine.UI;

public class BossHpUI : MonoBehaviour {

    UnityEngine.UI.Image image;

    GameObject panel;

    Text text;

    string[] stringImg;

    float hp;

    float currentHp;

    float life;

    /// <summary>
    /// HP each heart stands for, total hp divided by life; set in Show.
    /// </summary>
    float lifeHp;

    List<int> listHp = new List<int>();

    /// <summary>
    /// 每颗心对应的img
    /// </summary>
    List<UnityEngine.UI.Image> listHpImg = new List<Image>();

	void Awake () 
    {
        panel = transform.Find("Panel").gameObject;
        // Template image under Temp that Show clones once per heart.
        image = transform.Find("Temp/Image").GetComponent<Image>();
        text = transform.Find("Text").GetComponent<Text>();

        stringImg = new string[4];
        for (int i = 0; i < stringImg.Length; i++ )
        {
            // Fills the paths with suffixes 1 to 4; a heart's sprite is chosen by index into this
            // array.
            stringImg[i] = "GameUI/bossHp" + (i + 1);
        }

        panel.RemoveAllChildren();
        listHp.Clear();
        listHpImg.Clear();
        gameObject.SetActive(false);
    }

	// Use this for initialization
	void Start () {

    }

    public void Show(bool isShow, float hp, float life)
    {
        gameObject.SetActive(isShow);
        this.hp = hp;
        currentHp = hp;
        this.life = life;

        // Example: hp 1000 with life 4 gives 250 per heart.
        lifeHp = hp / life;

        panel.RemoveAllChildren();

        listHp.Clear();
        listHpImg.Clear();

        if (isShow)
        {
            for (int i = 0; i < life; i++ )
            {
                Image img = GameObject.Instantiate(image);
                int index = 0;
                // The first heart uses sprite 0 and the last uses sprite 3. The middle ones
                // alternate: i=1 gives 2 and i=2 gives 1. A single heart takes sprite 0, because
                // the i == 0 test runs first.
                if (i == 0) {
                    index = 0;
                } else  if (i == life - 1) {
                    index = 3;
                } else {
                    index = i % 2 + 1;
                }
                img.sprite = ImageLoad.Instance.NewSprite(stringImg[index]);
                panel.AddChildToParent(img.gameObject);
                listHp.Add((int)(hp / life));
                listHpImg.Add(img);
            }
            UpdateTextLife();
        } else {
        }
        
    }

    public void SetHp(float nowHp)
    {
        // Killing by id leaves only one tween running, and the new tween starts from the partly
        // animated currentHp.
        DOTween.Kill("SetBossHpTween");
        DOTween.To(() => { return currentHp; }, x => { currentHp = x; }, nowHp, 0.5f).OnUpdate(() =>
        {
            UpdateScore();
        }).SetId<Tween>("SetBossHpTween");
    }

    void UpdateScore()
    {
        // HP left inside the last heart. Example: lifeHp 250, 4 hearts and currentHp 700 give -50,
        // so the last heart is removed. The recursion with 3 hearts then gives 200, a fill of 0.8.
        float a = currentHp - (listHpImg.Count - 1) * lifeHp;
        if (a <= 0.0f) { 
            if (listHpImg.Count > 1) { 
                Destroy(listHpImg[listHpImg.Count - 1].gameObject);
                listHpImg.RemoveAt(listHpImg.Count - 1);
                UpdateScore();
            } else {
                // The last heart is kept with fill 0, so the label never shows fewer than X1.
                listHpImg[listHpImg.Count - 1].fillAmount = 0;
            }
        } else {
            listHpImg[listHpImg.Count - 1].fillAmount = a / lifeHp;

        }

        UpdateTextLife();
    }

    void UpdateTextLife()
    {
        text.text = "X" + listHpImg.Count;
    }
}

/*
 * Shows a short floating message: it sets the text, makes it visible, places it at y -150, tweens
 * it to y 150 over 0.8 s with InOutCubic easing, then hides it, keeping the x position throughout.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TipMono : MonoBehaviour {
    public Text text;
    private float duration = 0.8f;
    public void Show(string content)
    {
        text.text = content;
        text.gameObject.SetActive(true);
        text.rectTransform.anchoredPosition = new Vector2(text.rectTransform.anchoredPosition.x,-150f);
        DOTween.To(() => text.rectTransform.anchoredPosition, x => text.rectTransform.anchoredPosition = x, new Vector2(text.rectTransform.anchoredPosition.x, 150f),duration)
            .SetEase(Ease.InOutCubic).OnComplete(()=>{
                text.gameObject.SetActive(false);
            });
    }

}

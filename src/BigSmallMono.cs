/*
 * Pulses the object's scale between min and max forever while enabled, and kills the tween on
 * disable.
 */
using UnityEngine;
using DG.Tweening;
public class BigSmallMono : MonoBehaviour
{
    public float max;
    public float min;
    public float speed;
    public Tweener t;
    void OnEnable()
    {
        transform.localScale = new Vector3(min, min, min);
        t = transform.DOScale(max, speed).SetLoops(-1, LoopType.Yoyo);
    }
    void OnDisable()
    {
        DOTween.Kill(transform, false);
    }
}

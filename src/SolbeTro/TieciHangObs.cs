/*
 * Hanging spike that, once triggered, swings back and forth forever between -Angle/2 and +Angle/2
 * around local x. For example, Angle 50 swings from -25° to 25°, taking Time seconds each way.
 */
using DG.Tweening;
using UnityEngine;
namespace SolbeTro
{
    public class TieciHangObs : TieciObs
    {
        public float Angle = 50;
        public float Time=0.3f;

        public override void Init()
        {
            base.Init();
            animTrrigerPoint.gameObject.SetActive(true);
        }

        public override void StartTieciAnim()
        {
            var angle = Angle / 2;
            transform.localRotation = Quaternion.Euler(new Vector3(-angle,0,0));
            // Kills earlier tweens on the transform so repeated triggers do not stack swings.
            DOTween.Kill(transform.transform, false);
            transform.DOLocalRotate(new Vector3(angle, 0, 0), Time).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);

           
        }
    }
}

/*
 * Spike obstacle. Init resets the model to its rest clip, zeroes the moving part's position and
 * re-arms the trigger point. Entering the trigger point calls StartTieciAnim, which plays
 * obsAnimName after delayTime. Sensing plays the active model clip, touching costs the role `hurt`
 * HP, and either shield knocks the spike away.
 */
using UnityEngine;
namespace SolbeTro
{
    public class TieciObs : ObstacleBase
    {
        [SerializeField]
        public Animation modelAnim;
        public Animation obsAnim;
        public string obsAnimName;
        public float delayTime;
        public Transform animTrrigerPoint;
      
        public override void Init()
        {
            base.Init();
            if (modelAnim!=null)
            {
                modelAnim.Play("CJ_CiQiu_org");
            }

            if (obsAnim!=null)
            {
                obsAnim.transform.localPosition = Vector3.zero;
            }
            animTrrigerPoint.gameObject.SetActive(true);
        }

        public virtual void StartTieciAnim()
        {
            // Runs only when obsAnimName differs from string.Empty and obsAnim is assigned.
            if (obsAnimName!=string.Empty&&obsAnim!=null)
            {
                // Invoke calls the method by name, so DelayPlayObsAnim must keep its name.
                Invoke("DelayPlayObsAnim",delayTime);
            }
        }

        public override void FindCollider()
        {
            base.FindCollider();
            if (modelAnim!=null)
            {
                modelAnim.Play("CJ_CiQiu");
            }

            
        }

        void DelayPlayObsAnim()
        {
            obsAnim.Play(obsAnimName);
        }
        public override void GetItem()
        {
            if (!isActive)
            {
                return;
            }
            AudioManger.Instance.PlaySound(AudioManger.SoundName.Role_Dub_BeHurt);
            int back = hurt;
            MonoSingletonBase<GameInfo>.Instance.RoleInfo.CurHp -= back;
            RoleController.Instance.TouchObstacle(true);

        }
        /// <summary>
        /// Either shield resets the model clip and knocks the obstacle away. A one-time shield is
        /// also ended here; a persistent shield is kept.
        /// </summary>
        public override void TouchPlayerShield()
        {
            if (!isActive)
            {
                return;
            }
            if (RoleController.Instance.isOneceShield)
            {
                if (modelAnim!=null)
                {
                    modelAnim.Play("CJ_CiQiu_org");
                }
                AttackAway();
                RoleController.Instance.EndOneceShield();
            }
            else if (RoleController.Instance.isShield)
            {
                if (modelAnim!=null)
                {
                    modelAnim.Play("CJ_CiQiu_org");
                }
                AttackAway();
            }
        }
        
    }
}

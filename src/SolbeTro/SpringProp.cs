using UnityEngine;

namespace SolbeTro
{
    /// <summary>
    /// Spring pad that, unless the role is flying, plays its bounce animation, turns on a middle
    /// magnet for useTime and sends the role along a curve to targetPosition.
    /// </summary>
    public class SpringProp : PropsBase
    {
        public Transform targetPosition;
        public RoleController.SpringType SpringDir;
        public float curveValue = 0.1f;
        public float useTime = 1.0f;
        

        public override void Init()
        {
            base.Init();
            // Puts the spring back to its rest clip on every Init.
            GetComponentInChildren<Animation>().Play("CJ_TanHuang_org");
        }

        public override void GetItem()
        {
            if(RoleController.Instance.isFly)
            {
                // A flying role passes over without a bounce, and base.GetItem is never called
                // here.
                return;
            }
            GetComponentInChildren<Animation>().Play("CJ_TanHuang");
            RoleController.Instance.Magnet(useTime,MagnetCheck.MagnetColliderType.Middle);
            RoleController.Instance.GoToTarget(targetPosition.position, curveValue, useTime, SpringDir);

            ParticleSystem ps = GetComponentInChildren<ParticleSystem>();
            if(ps != null)
            {
                ps.Play();
            }

            AudioManger.Instance.PlaySound(AudioManger.SoundName.G_HightJump);
        }
    }
}

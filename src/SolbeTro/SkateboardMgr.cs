/*
 * Shows the skateboard object and fires the animator's dash or start trigger. Dash does nothing
 * when the role's actor transform name contains "zjx". HideSkateboard only deactivates the object.
 */
using UnityEngine;

namespace SolbeTro
{
    public class SkateboardMgr : MonoBehaviour
    {
        public Animator anim;
        public GameObject Skateboard;

        void Awake()
        {
            
        }
        
        public void Dash()
        {
            if(RoleController.Instance.ActorRoleTrans.name.Contains("zjx") )
            {
                return;
            }
            Skateboard.SetActive(true);
            anim.SetTrigger("DashTrriger");
        }
        public void StartGame()
        {
            Skateboard.SetActive(true);
            anim.SetTrigger("StartTrrigger");
        }

        public void HideSkateboard()
        {
            Skateboard.SetActive(false);
        }
    }
}

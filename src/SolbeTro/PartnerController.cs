/*
 * Spawns the chosen partner model under this object, keeps it trailing the role, and runs the
 * countdown that fires the partner's skill. Init must run first: it decides whether there is a
 * partner at all (RoleController.WithPartner) and fills the transforms that PartnerSkill and its
 * pause handling use. WithPartner gates CheckSkill, UpdatePartnerPos and HidePartner. OffsetToRole
 * is shared with PartnerSkill, whose tweens move the partner out and back during a skill. While
 * IsMoveToRightTop is set, UpdatePartnerPos rewrites the y part of that offset itself. After a
 * skill runs, PartnerSkill calls RecheckSkill to start the next countdown.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using CustomET;
using DG.Tweening;

namespace SolbeTro
{
    public class PartnerController : MonoBehaviour
    {
        public static PartnerController Instance;

        /// <summary>
        /// Follow target relative to the role: half a unit behind on x. ReshowPartner also uses it.
        /// </summary>
        Vector3 posDelta = new Vector3(-0.5f, 0, 0);
        /// <summary>
        /// Per-axis lerp factors, multiplied by Time.fixedDeltaTime. Mathf.Lerp clamps t to 1, so
        /// with a 0.02 s step x gets t = 1.2 → 1 and snaps to the target, while y (0.08) and z
        /// (0.12) ease in.
        /// </summary>
        Vector3 followSpeed = new Vector3(60, 4, 6);
        [HideInInspector]
        public PartnerSkillCheck skillCheck;
        [HideInInspector]
        public Transform SpearTran;
        [HideInInspector]
        public Transform FireBirdTran;
        [HideInInspector]
        public Transform ShieldTran;
        [HideInInspector]
        public Transform MagnetTran;
        [HideInInspector]
        public Transform XiepingTran;
        [HideInInspector]
        public Transform LeidianTran;
        [HideInInspector]
        public Transform partner;
        [HideInInspector]
        public PartnerAnimManager animatorManager;
        [HideInInspector]
        public Vector3 OffsetToRole = Vector3.zero;
        [HideInInspector]
        public bool partnerIsHide;
        PartnerSkill partnerSkill;
        Vector3 curPos = new Vector3();
        /// <summary>
        /// Seconds PlaySkillIE counts before each skill; set in Init.
        /// </summary>
        float coolingTime;

        Vector3 targetWorldPos;
        Vector3 curWorldPos;
        /// <summary>
        /// Set by PartnerSkill while a skill moves the partner out; makes UpdatePartnerPos steer
        /// OffsetToRole.y toward the camera height.
        /// </summary>
        bool _isMoveToRightTop;
        public bool IsMoveToRightTop
        {
            get { return _isMoveToRightTop; }
            set { _isMoveToRightTop = value; }
        }

        void Awake()
        {
            // The most recently awakened instance becomes the static reference.
            Instance = this;
        }

        void OnDisable()
        {
            StopCheckSkill();
        }

        public void Init()
        {
            var spawnPool = PoolManager.Pools["CharactersPool"];
            string partnerModelName = Singleton<PartnerModel>.Instance.GetCurPartnerModel();
            // Starts each Init with a zero offset, so a value left by an earlier skill tween is
            // dropped.
            OffsetToRole = Vector3.zero;

            // An empty model name means no partner. The role is flagged as partnerless, and the
            // spawning and lookups below are skipped.
            if (string.IsNullOrEmpty(partnerModelName))
            {
                RoleController.Instance.WithPartner = false;
                return;
            }
            else
            {
                RoleController.Instance.WithPartner = true;
            }

            // The cooldown is read from the property-add data for the five partner skill types.
            coolingTime = MonoSingletonBase<GameInfo>.Instance.PropertyAdd.GetPropertyAdd(new PropertyAddType[]
            {
                PropertyAddType.Partner_spear,
                PropertyAddType.Partner_firebird,
                PropertyAddType.Partner_prop_sm,
                PropertyAddType.Partner_prop_lx,
                PropertyAddType.Partner_drag
            });
            // A zero result falls back to a 20 s cooldown and logs an error.
            if (coolingTime == 0)
            {
                coolingTime = 20;
                Debug.LogError("partner cooling time PropertyAdd error");
            }

            partner = spawnPool.Spawn(partnerModelName);
            partner.SetParent(this.transform);
            partner.localPosition = new Vector3(0, 0.9f, 0);
            partner.localScale = new Vector3(1.7f, 1.7f, 1.7f);
            partner.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
            // Seeds the follow lerp from the current position, so the first UpdatePartnerPos call
            // does not pull in from the origin.
            curPos = this.transform.position;

            animatorManager = partner.GetComponent<PartnerAnimManager>();
            animatorManager.Init();
            animatorManager.Fly();

            partnerSkill = partner.GetComponent<PartnerSkill>();
            partnerSkill.partnerCtrl = this;

            // Finds the obstacle sensor and the skill weapon/prop children by name; PartnerSkill
            // reads all of these fields.
            skillCheck = this.transform.GetComponentInChildren<PartnerSkillCheck>();

            SpearTran = this.transform.FindChildByName("Spear");
            FireBirdTran = this.transform.FindChildByName("FireBird");
            ShieldTran = this.transform.FindChildByName("Shield");
            MagnetTran = this.transform.FindChildByName("Magnet");
            XiepingTran = this.transform.FindChildByName("Xieping");
            LeidianTran = this.transform.FindChildByName("Leidian");
        }

        public void HidePartner()
        {
            // Hiding parks the object at x = -100, clears WithPartner so following stops, and ends
            // the countdown.
            if (!RoleController.Instance.WithPartner) return;
            RoleController.Instance.WithPartner = false;
            this.transform.position = new Vector3(-100, 0, 0);
            partnerIsHide = true;
            StopCheckSkill();
        }

        public void ReshowPartner()
        {
            // Acts only after HidePartner. It places the partner next to the role again and starts
            // a fresh countdown from zero.
            if (!partnerIsHide) return;
            RoleController.Instance.WithPartner = true;
            this.transform.position = RoleController.Instance.transform.position + posDelta + OffsetToRole;
            partnerIsHide = false;
            CheckSkill();
        }

        public void StopCheckSkill()
        {
            // The coroutine is started by name, so it can be stopped by the same string; this
            // stops every PlaySkillIE running on this behaviour.
            StopCoroutine("PlaySkillIE");
        }

        public void CheckSkill()
        {
            if (!RoleController.Instance.WithPartner) return;
            StartCoroutine("PlaySkillIE");
        }
        
        /// <summary>
        /// Stopping first means only one countdown runs, and it restarts from zero.
        /// </summary>
        public void RecheckSkill()
        {
            StopCheckSkill();
            CheckSkill();
        }

        /// <summary>
        /// Adds deltaTime once per frame and waits without counting while the game is paused or the
        /// partner is hidden. With coolingTime 20, PlaySkill fires after about 20 s of unpaused,
        /// visible time. It fires once; the next countdown starts only when a skill path calls
        /// RecheckSkill.
        /// </summary>
        IEnumerator PlaySkillIE()
        {
            float curCoolTime = 0;
            while (curCoolTime < coolingTime)
            {
                curCoolTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
                while (MonoSingletonBase<GameInfo>.Instance.IsPause
                    || partnerIsHide)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
            partnerSkill.PlaySkill();
        }

        /// <summary>
        /// Lerps curPos toward rolePos + posDelta using fixed-step lengths, then adds OffsetToRole
        /// to get the final position.
        /// </summary>
        public void UpdatePartnerPos(Vector3 rolePos)
        {
            if (!RoleController.Instance.WithPartner) return;
            Vector3 Pos = rolePos + posDelta;
            curPos.x = Mathf.Lerp(curPos.x, Pos.x, followSpeed.x * Time.fixedDeltaTime);
            curPos.y = Mathf.Lerp(curPos.y, Pos.y, followSpeed.y * Time.fixedDeltaTime);
            curPos.z = Mathf.Lerp(curPos.z, Pos.z, followSpeed.z * Time.fixedDeltaTime);

            // Each call, the current world y moves 2·dt of the way toward the camera's y minus
            // 1.1, and the offset is set so curPos.y + offset equals that value. The x of
            // OffsetToRole still comes from PartnerSkill's tween.
            if (_isMoveToRightTop)
            {
                curWorldPos = this.transform.position;
                targetWorldPos = CameraFollow.instace.transform.position - new Vector3(0, 1.1f, 0);
                curWorldPos.y = Mathf.Lerp(curWorldPos.y, targetWorldPos.y, 2f * Time.fixedDeltaTime);
                OffsetToRole.y = curWorldPos.y - curPos.y;
            }

            this.transform.position = curPos + OffsetToRole;
        }
    }
}

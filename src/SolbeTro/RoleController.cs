/*
 * Runs the player character of a side-scrolling runner: it spawns the role model, skateboard and
 * pooled particle effects, then each physics step turns run speed and gravity into moveDelta and
 * moves a CharacterController. Taps only set the isTouchJump and isTouchAttack latches, which
 * Update consumes once per frame to start ground, air, second and multi jumps or attacks. Scripted
 * movement (arc jumps, tweened or spline paths, slings, hanging) sets flags that make FixedUpdate
 * take its own branch or return early until the matching stop call clears them. Trigger callbacks
 * route contacts to road trigger points, items and obstacles, and falling to a dead line either
 * drags the role back to the road or costs HP. Gravity, run speed, pause and distance are shared
 * through GameInfo.Instance, which this code both reads and writes, and Init fills the references
 * the later methods use, so it runs before Born.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CustomET;
using DG.Tweening;
using PathologicalGames;
using SWS;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SolbeTro
{
    public class RoleController : MonoBehaviour
    {
        /// <summary>
        /// Chooses which spring animation GoToTarget plays. Every value turns the spring state on,
        /// and any value other than Forward or Side takes the Persistent animation.
        /// </summary>
        public enum SpringType
        {
            Forward,
            Side,
            Persistent,
        }

        /// <summary>
        /// Awake assigns this, so the most recently awakened controller is the one other scripts
        /// reach through RoleController.Instance.
        /// </summary>
        public static RoleController Instance;
        /// <summary>
        /// Read only by the fall-gravity test in FixedUpdate, which zeroes the gravity ramp when
        /// curJumpCount lies strictly between 2 and this value; with the default of 2 no count
        /// passes that test, so falls always ramp at jumpDownGraityChangeOrigSpeed.
        /// </summary>
        public int maxJumpTimes = 2;
        public AnimatorManager animatorManager;
        public CharacterController character;
        public Transform SkateboardSkin;
        public Transform relayRoleTrans;
        public SkinnedMeshRenderer[] actorSkins;
        public SkateboardMgr skateboardMgr;
        public GameObject HangPathBalloon;
        [HideInInspector]
        public RoleSkill roleSkill;
        [HideInInspector]
        public Transform ActorRoleTrans;
        /// <summary>
        /// The handler gets the safe road position and a callback it has to invoke when its drag
        /// ends; that callback is what clears isDragRoleToRoad, and until it runs FixedUpdate stops
        /// right after the camera update.
        /// </summary>
        public delegate void rebornHandle(Vector3 rebornPos, Action callback);
        
        SpawnPool roleSp;
        private int selectedRoleType;
        private int relayRoleType;
        private Vector3 actorScale;
        private Quaternion actorRotation;
        private float attackDuration = 0.2f;
        /// <summary>
        /// Holds the last point returned by GetNearestSafeRebornPointPos in MoveRoleToRoad.
        /// </summary>
        private Vector3 rebornSafePos = Vector3.zero;
        /// <summary>
        /// False from GoToTarget until the next landing; while false the fall check in FixedUpdate
        /// does not start the drop animation.
        /// </summary>
        public bool isGotoTargetEnd = true;
        /// <summary>
        /// Cleared by a backward hang jump and set again by a forward one or by landing. While
        /// false and grounded, FixedUpdate does not rewrite moveDelta.x, so horizontal speed keeps
        /// its last value.
        /// </summary>
        public bool isBounceDownToRoad = true;
        /// <summary>
        /// False from GoSling until the role lands after LeaveSling; in between FixedUpdate applies
        /// only gravity and returns.
        /// </summary>
        public bool isEndSling = true;
        /// <summary>
        /// Attacks allowed in the current jump: the first jump allows 2, second and multi jumps
        /// allow 1. thisJumpAttackTimesCount counts against it and resets on each landing step.
        /// </summary>
        private int onceJumpMaxAttackTimes = 2;
        private Vector3 neaestFlyDownPos = Vector3.zero;
        /// <summary>
        /// Marks the role as airborne after a jump or a scripted move; the landing branch does its
        /// one-shot work (dust, camera snap, flag resets) only when this is true, then clears it.
        /// </summary>
        public bool isNotAtLand;
        /// <summary>
        /// Jumps made since the last landing: 0 selects the first jump, 1 the second, and above 1 a
        /// further jump only while the silk skill is armed.
        /// </summary>
        public int curJumpCount;
        /// <summary>
        /// While true in the air, any vertical speed below 1 is set to 0, so the role holds its
        /// height; it also stops a new air attack from starting.
        /// </summary>
        public bool isAttacking;
        /// <summary>
        /// Makes Update take the attack branch without a tap; cleared when an air attack starts and
        /// on the second jump.
        /// </summary>
        private bool jumpN2AttackEnabled;
        private float jumpN1N2AttackDur;
        private float lastedAttackTime;
        public bool isGotoTarget;
        /// <summary>
        /// When an arc jump ends with this set, its vertical speed is kept instead of being zeroed,
        /// so the role carries on from the tread.
        /// </summary>
        public bool isTreadMonsTarget;
        public bool isGotoDistantPlace;
        /// <summary>
        /// Allows one jump beyond the second; that jump clears it, so SilkSkillTrriger has to be
        /// called again for each extra jump.
        /// </summary>
        private bool isSilkSkill;
        public bool isHanging;
        /// <summary>
        /// Jumps taken while hanging; only the first one (count 1) applies hangJumpDelta. Reset on
        /// landing, by a forward Hang and by HangExit of a forward hang.
        /// </summary>
        private int hangJumpCount;
        public bool isBounce;
        /// <summary>
        /// Per-step velocity: FixedUpdate sets x to run speed already multiplied by deltaTime,
        /// integrates y with gravity, then moves by moveDelta times deltaTime again. At speed 10
        /// and deltaTime 0.02, x is 0.2 and the step moves 0.004.
        /// </summary>
        public Vector3 moveDelta = Vector3.zero;
        public bool isGoingPath;
        /// <summary>
        /// Set when the role touches a dead line; it blocks item pickups and GoToDistantPlace and
        /// is cleared when MoveRoleToRoad finishes, either at once or through the drag callback.
        /// </summary>
        public bool isTouchDeadLine;          
        /// <summary>
        /// One-step request: the next FixedUpdate snaps the camera to the role instead of following
        /// smoothly, then clears it.
        /// </summary>
        public bool isMoveToRoad;          
        public bool isSling;
        public bool isSlide;
        public bool isStrop;
        public float rebornSpeed;
        /// <summary>
        /// Initial upward moveDelta.y of the first jump; twiceJumpValue and multiJumpValue play the
        /// same part for the second and further jumps.
        /// </summary>
        public float jumpValue;
        public float twiceJumpValue;
        public float multiJumpValue;
        public float treadValue; 
        /// <summary>
        /// Gravity assigned by the first jump; the second jump uses three times originGraity and
        /// further jumps twice it.
        /// </summary>
        public int jumpGraityValue; 
        public int treadGraityValue;
        /// <summary>
        /// Per-second growth of curGraity while falling, picked each step from
        /// jumpDownGraityChangeOrigSpeed or 0.
        /// </summary>
        float dropGraityChangeSpeed;
        public float jumpDownGraityChangeOrigSpeed;  
        public float treadDownGraityChangeOriSpeed;
        /// <summary>
        /// Added to curGraity once per physics step while rising with gravity below originGraity;
        /// unlike the other rates it is not scaled by deltaTime.
        /// </summary>
        public int jumpUpGraityChangeSpeed;
        /// <summary>
        /// Per-second growth of curGraity while hanging, applied only while it is still below
        /// originGraity, so Hang's zero gravity climbs back toward normal.
        /// </summary>
        public float hangDownGraityChangeSpeed;
        int thisJumpAttackTimesCount;
        public float flyRunSpeedTemp;
        public bool isFly;
        public bool isDash;
        /// <summary>
        /// When set, the next landing sets HP to 0 and stops the run.
        /// </summary>
        public bool isDeadFly;
        /// <summary>
        /// Latched when horizontal velocity drops below 0.02, so Stay and the background stop run
        /// once per halt instead of every step.
        /// </summary>
        public bool isStay;
        public bool isStartRun;
        /// <summary>
        /// Input latches set by Jump and Attack and consumed by Update; many state changes clear
        /// them so a tap made during a scripted move does not fire afterwards.
        /// </summary>
        public bool isTouchJump;
        public bool isTouchAttack;
        private AudioSource playerHurtAudio;
        bool isEffect;
        /// <summary>
        /// Makes FixedUpdate return early. Set by landing while dead or dead-flying and by
        /// WinStopRun; cleared by Reborn.
        /// </summary>
        public bool isStopRun;
        public bool isDead;
        private bool isAbsorb;
        private float runPartTime;
        private float timeJump;
        private float timeMagnet;
        private float timeMultiply;
        private float timeFly;
        /// <summary>
        /// Seconds of timed shield left, counted down by IEShield only while the game is not
        /// paused.
        /// </summary>
        private float timeShield;
        private float timeOneceShield;
        public bool isMagnet;
        public bool isSprint;
        public bool isShield;
        /// <summary>
        /// One-hit shield; while it or the timed shield is on, a hurting obstacle calls
        /// TouchPlayerShield instead of being picked up.
        /// </summary>
        public bool isOneceShield;
        private bool isDoubleJump;
        private bool isMultiply;
        /// <summary>
        /// True when the spawned role prefab's name contains "dxm_MX"; decides whether the board
        /// skin is shown once the start delay ends.
        /// </summary>
        private bool withSkateboard;
        public int CurRoleId;
        [HideInInspector]
        public bool WithPartner;
        /// <summary>
        /// One-shot allowance granted by AddDragFromPitChance: the next dead-line touch spends it
        /// and returns the role to the road without losing HP.
        /// </summary>
        private bool theresDragFromPitChance;
        /// <summary>
        /// True while a reborn handler drags the role; FixedUpdate stops after the camera update
        /// and TouchDeadLine ignores new touches.
        /// </summary>
        private bool isDragRoleToRoad;
        /// <summary>
        /// Handler stored by AddDragFromPitChance; MoveRoleToRoad uses it once and then clears it.
        /// </summary>
        event rebornHandle rebornEvent;
        /// <summary>
        /// Bounds-center height over the last three physics steps, oldest at index 0; the tread
        /// test in OnTriggerEnter reads the oldest so it judges where the role was before the
        /// overlap.
        /// </summary>
        List<float> charactorCenter3Frame;
        /// <summary>
        /// Set and cleared by RoadPitSign trigger enter and exit; Reborn moves the role to the road
        /// when it is set, and only the direct branch of MoveRoleToRoad clears it.
        /// </summary>
        public bool RoleIsOverPit;//是否在地刺上方

        /// <summary>
        /// Scratch fields reused by the trigger callbacks for the component found on the collider.
        /// </summary>
        private ItemBase item;
        private ObstacleBase obstacle;
        private RoadTriggerPointBase roadTriggerPoint;

        /// <summary>
        /// Start and end points of the current arc move; centerDelta lowers the arc's center below
        /// their midpoint, and startTime with journeyTime gives the fraction done.
        /// </summary>
        private Vector3 sunrise;
        private Vector3 sunset;
        private Vector3 centerDelta;
        private float startTime;
        private float journeyTime = 1f;
        private float runSpeedTemp;
        /// <summary>
        /// Velocity applied by the first hang jump; a negative x makes the hang a climb with a
        /// backward bounce, otherwise it is a forward hang.
        /// </summary>
        private Vector3 hangJumpDelta;

        /// <summary>
        /// Subscribes to the pause event so tweens on this transform stop and resume with the game;
        /// OnDisable removes the handler again.
        /// </summary>
        void OnEnable()
        {
            GameInfo.Instance.IsPauseChangeEvent += PauseEvent;
        }

        void OnDisable()
        {
            GameInfo.Instance.IsPauseChangeEvent -= PauseEvent;
        }

        /// <summary>
        /// DOPause and DOPlay act on every DOTween tween whose target is this transform, which
        /// covers GoPath and GoSling movement.
        /// </summary>
        private void PauseEvent(bool pause)
        {
            if(pause)
            {
                this.transform.DOPause();
            }
            else
            {
                this.transform.DOPlay();
            }
        }

        void Awake()
        {
            Instance = this;
            charactorCenter3Frame = new List<float>();
        }

        /// <summary>
        /// Spawns the current role and a skateboard from CharactersPool under this object, applies
        /// the 1.15 scale and 90 degree yaw, dresses the role, initialises its animator and adds a
        /// RoleSkill component. Each call spawns new objects and adds another RoleSkill component.
        /// </summary>
        public void Init()
        {
            RoleIsOverPit = false;
            roleSp = PoolManager.Pools["CharactersPool"];
            CurRoleId = RoleModel.Instance.GetCurRoleInfo().Id;
            ActorRoleTrans = roleSp.Spawn(RoleModel.Instance.GetCurRoleInfo().PrefabName);
            withSkateboard = ActorRoleTrans.name.Contains("dxm_MX");
            
            Transform boardTrans = roleSp.Spawn("Skateboard");
            HangPathBalloon.SetActive(false);
            skateboardMgr = boardTrans.GetComponent<SkateboardMgr>();
            ActorRoleTrans.SetParent(this.transform);
            boardTrans.SetParent(this.transform);
            // Stored so ChangeRole gives a swapped role the same scale; ExitMonsterSpace and
            // ExitEnlargeSpace restore the same 1.15 on the root.
            actorScale = new Vector3(1.15f, 1.15f, 1.15f);
            ActorRoleTrans.localScale = actorScale;
            boardTrans.localScale = actorScale;
            actorRotation = Quaternion.Euler(0, 90, 0);
            ActorRoleTrans.localRotation = actorRotation;
            ActorRoleTrans.GetComponent<RoleDressManager>().InitRoleDress(DressModel.Instance.GetWearDress(RoleModel.Instance.CurRoleId));
            animatorManager = ActorRoleTrans.GetComponent<AnimatorManager>();
            animatorManager.Init();
            // Stores what RoleSkill.Init returns on the freshly added component.
            roleSkill = gameObject.AddComponent<RoleSkill>().Init();
            actorSkins = ActorRoleTrans.GetComponentsInChildren<SkinnedMeshRenderer>();
            character = GetComponent<CharacterController>();
            SkateboardSkin = boardTrans.GetComponentInChildren<SkinnedMeshRenderer>().transform;
            isStartRun = false;
            // InitParticle reads RoleModel.Instance.CurRoleId, not CurRoleId of this class, to
            // choose the attack effects.
            InitParticle();
        }

        /// <summary>
        /// Shows or hides every skinned mesh of the current role; Born hides them and the start
        /// coroutine shows them 0.2 s later.
        /// </summary>
        public void SetActorSkin(bool show)
        {
            for (int i = 0; i < actorSkins.Length; i++)
            {
                actorSkins[i].gameObject.SetActive(show);
            }
        }

        /// <summary>
        /// Checks run in two stages: dead lines, road trigger points, pit signs and item trigger
        /// points are handled even when dead, and everything after the isDead check is skipped
        /// while dead or touching a dead line. Only one of Item, ItemOutside, ItemPrefect and
        /// ItemGreat is handled per collider, since they form one chain.
        /// </summary>
        void OnTriggerEnter(Collider col)
        {
            if (col.CompareTag("RoadDeadLine"))
            {
                TouchDeadLine();
            }
            else if(col.CompareTag("RoadTriggerPoint"))
            {
                //增加道具带启用高度后，飞行翻车会将启用高度对应道具触发，因此这里补丁去掉
                if (isFly && col.transform.parent.GetComponent<PathProp>() == null)
                {
                    //Do Nothing
                }
                else if((roadTriggerPoint = col.GetComponent<RoadTriggerPointBase>()) != null)
                {
                    // Reached when not flying, or when flying and the trigger's parent has a
                    // PathProp, so only path-prop triggers fire in flight.
                    roadTriggerPoint.TriggerPointEnter(character);
                }
            }
            else if (col.CompareTag("RoadPitSign"))
            {
                RoleIsOverPit = true;
            }
            // Kept outside the tag chain above so item trigger points fire whatever else the
            // collider is and even while dead.
            if (col.CompareTag("ItemTrrigerPoint"))
            {
                ItemTrrigerPoint ittp;
                if ((ittp = col.transform.GetComponent<ItemTrrigerPoint>()) != null)
                {
                    ittp.TrrigerEnter();
                }
            }
            if (isDead || isTouchDeadLine)
                return;
            if (col.CompareTag("Item"))
            {
                // Flying ignores items completely; OnTriggerExit mirrors this.
                if (isFly)
                    return;
                if ((item = col.transform.FindComponentInParents<ItemBase>()) != null)
                {
                    // Items already flagged isUseAbsorbing are left alone here, on both enter and
                    // exit.
                    if (item.isUseAbsorbing)
                    {
                        return;
                    }
                    if ((obstacle = col.transform.FindComponentInParents<ObstacleBase>()) != null)
                    {
                        // Compares the role's bottom one or two steps ago with the collider's top.
                        // Example: center 2.0 and height 1.0 give a bottom of 1.5; a collider
                        // centered at 1.0 with height 0.8 has its top at 1.4, so 1.5 > 1.4 counts
                        // as landing on it.
                        if (charactorCenter3Frame[0] - 0.5f * character.bounds.size.y > (col.bounds.center.y + 0.5f * col.bounds.size.y))
                        {
                            // A tread also needs a treadable obstacle and downward motion; it
                            // resets gravity, hands the tread to the obstacle and MonsterCheck,
                            // and skips the pickup.
                            if (obstacle.isCanTread && moveDelta.y < 0)
                            {
                                GameInfo.Instance.curGraity = GameInfo.Instance.originGraity;
                                obstacle.BeTread();
                                MonsterCheck.Instance.TreadMonster();
                                return;
                            }
                        }
                        // Reached when the tread test fails; an active shield absorbs a hurting
                        // obstacle instead of GetItem.
                        if ((isOneceShield || isShield) && obstacle.canHurtRole)
                        {
                            obstacle.TouchPlayerShield();
                            return;
                        }
                    }
                    // Plain items, and obstacles that are neither trodden on nor shielded, go
                    // through GetItem.
                    item.GetItem();
                }
            }
            else if (col.CompareTag("ItemOutside"))
            {
                var obstacle = col.transform.FindComponentInParents<ObstacleBase>();
                if (obstacle != null)
                {
                    obstacle.FindCollider();
                }
            }
            else if (col.CompareTag("ItemPrefect"))
            {
                var obstacle = col.transform.FindComponentInParents<ObstacleBase>();
                if (obstacle != null)
                {
                    obstacle.AttackCollider();
                }
            }
            else if (col.CompareTag("ItemGreat"))
            {
                var monObs = col.transform.FindComponentInParents<MonsterObs>();
                if (monObs != null)
                {
                    monObs.GetGreatCollider();
                }
            }
        }

        /// <summary>
        /// Road trigger exits are skipped for any flight, not only for non-path props, and item
        /// exits skip the dead checks that entry applies.
        /// </summary>
        void OnTriggerExit(Collider col)
        {
            if (col.CompareTag("RoadTriggerPoint") && !isFly)
            {
                if ((roadTriggerPoint = col.GetComponent<RoadTriggerPointBase>()) != null)
                {
                    roadTriggerPoint.TriggerPointExit(character);
                }
            }
            else if (col.CompareTag("RoadPitSign"))
            {
                RoleIsOverPit = false;
            }
            else if (col.CompareTag("Item"))
            {
                if (isFly)
                    return;
                if ((item = col.transform.FindComponentInParents<ItemBase>()) != null)
                {
                    if (item.isUseAbsorbing)
                    {
                        return;
                    }
                    item.ExitItem();
                }
            }
        }

        /// <summary>
        /// Forces a garbage collection, resets model and board positions, starts both animators,
        /// and schedules the start particle by method name after 0.05 s. Skins and board stay
        /// hidden until FisrtStartRun shows them.
        /// </summary>
        public void Born()
        {
            System.GC.Collect();
            animatorManager.transform.localPosition = new Vector3(0, 0, 0);
            skateboardMgr.transform.localPosition = new Vector3(0, 0, 0);
            skateboardMgr.StartGame();
            animatorManager.StartGame();
            Invoke("PlayStartGameParticle",0.05f);
            //START GAME
            SetActorSkin(false);
            SkateboardSkin.gameObject.SetActive(false);
            StartCoroutine(FisrtStartRun());
            AudioManger.Instance.PlaySoundByName(RoleModel.Instance.GetCurRoleInfo().SoundGame);
        }

        /// <summary>
        /// Shows the role after 0.2 s, then waits frame by frame until the animator reports forward
        /// motion before unpausing the game and starting skills, the start-of-run shield and the
        /// mission tips.
        /// </summary>
        IEnumerator FisrtStartRun()
        {
            yield return new WaitForSeconds(0.2f);
            SetActorSkin(true);
            CameraMgr.Instance.PlayStartGameCameraAni();
            SkateboardSkin.gameObject.SetActive(withSkateboard);
            while (!animatorManager.IsMoveForward)
            {
                yield return new WaitForEndOfFrame();
            }
            // Invoke looks the method up by name, so the string must keep matching
            // DelayPlayBgMusic.
            Invoke("DelayPlayBgMusic", 0.0f);
            GameInfo.Instance.IsPause = false;
            roleSkill.ResetRecoverHpCool();
            CameraMgr.Instance.StopStartGameCameraAni();
            isStartRun = true;
            if (GlobalVarMgr.CurFightType == FightType.common)
            {
                GameUIControl.Instance.ShowMissionTips();
            }
            skateboardMgr.HideSkateboard();
            // The -0.11 y offset is the model's running height; Dash and the FlyProp path set it
            // to 0 and put it back afterwards.
            animatorManager.transform.localPosition = new Vector3(0, -0.11f, 0);
            PartnerController.Instance.CheckSkill();
            int shieldNum = GameInfo.Instance.PropCheck.Shield;
            if (ContextMgr.Instance.UI.SkillOpen)
            {
                roleSkill.AutoSkill();
            }
            roleSkill.CheckStartGameBeikeng();
            // One shield prop is turned into a one-hit shield at the start; EndOneceShield spends
            // the rest one at a time.
            if (shieldNum > 0)
            {
                OneceShield();
                GameInfo.Instance.PropCheck.Shield--;
            }
            yield return new WaitForSeconds(0.5f);
        }

        private void DelayPlayBgMusic()
        {
            AudioManger.Instance.PlayMusic(AudioManger.MusicName.BG_Game);
        }

        public void StartRun()
        {
            isStartRun = true;
            animatorManager.Run();
        }

        /// <summary>
        /// Sets the shared pause flag, so both FixedUpdate and Update return early until Reborn
        /// clears it.
        /// </summary>
        public void Die()
        {
            isDead = true;
            isTouchJump = false;
            isTouchAttack = false;
            DeadParticle (true);
            GameInfo.Instance.IsPause = true;
            animatorManager.IsDead = true;
        }

        //回弹
        public void Reborn(bool rebornFly = false)
        {
            if (isTouchDeadLine || RoleIsOverPit)
            {
                MoveRoleToRoad();
            }

            isDead = false;
            isStopRun = false;
            animatorManager.IsDead = false;
            GameInfo.Instance.IsPause = false;
            Shield(1f,false);
            DeadParticle (false);
            RebornParticle(true);
            if(!GameInfo.Instance.isBossSpace)
            {
                // Outside the boss space the run speed returns to its starting value; tmpRunSpeed
                // is synced so FastRun and Dash restore to it, and the speed-up counter starts
                // over.
                GameInfo.Instance.curRunSpeed = GameInfo.Instance.origRunSpeed;
            }
            GameInfo.Instance.tmpRunSpeed = GameInfo.Instance.curRunSpeed;
            GameInfo.Instance.distance1000 = 0;
        }

        //站立
        public void Stay()
        {
            // Marks the animator as standing and re-aims the camera; FixedUpdate calls this once
            // when horizontal velocity falls below 0.02.
            animatorManager.IsMoveForward = false;
            CameraFollow.instace.AdjustCameraPos();
        }

        //切换角色
        public void ChangeRole(int roleId)
        {
            if (roleSp == null)
            {
                roleSp = PoolManager.Pools["CharactersPool"];
            }
            //计算切换位置
            Vector3 curPos = ActorRoleTrans.localPosition;
            //回收当前角色
            if (roleSp.IsSpawned(ActorRoleTrans))
            {
                roleSp.Despawn(ActorRoleTrans);
            }
            CurRoleId = roleId;
            ActorRoleTrans = roleSp.Spawn(RoleModel.Instance.RoleList[roleId - 1].PrefabName);
            ActorRoleTrans.SetParent(this.transform);
            ActorRoleTrans.localScale = actorScale;
            ActorRoleTrans.localRotation = actorRotation;
            ActorRoleTrans.localPosition = curPos;
            SetRoleParticle(roleId);
            animatorManager = ActorRoleTrans.GetComponent<AnimatorManager>();
            animatorManager.Init();
            animatorManager.Run();
            actorSkins = ActorRoleTrans.GetComponentsInChildren<SkinnedMeshRenderer>();
            
            RebornParticle(true);
        }

        public void ResetRole()
        {
            ChangeRole(RoleModel.Instance.GetCurRoleInfo().Id);
        }

        /// <summary>
        /// Runs every physics step: records bounds height, then picks one movement mode by
        /// priority: pause, boss reward time, win, drag, path, sling, arc jump, distant arc, and
        /// finally normal gravity and running. Only the normal branch updates jump state, the stay
        /// flag and distance.
        /// </summary>
        void FixedUpdate()
        {
            // Recorded before the pause check so the tread test always has recent history; the
            // list never grows past three.
            if (charactorCenter3Frame.Count < 3)
            {
                charactorCenter3Frame.Add(character.bounds.center.y);
            }
            else
            {
                charactorCenter3Frame.RemoveAt(0);
                charactorCenter3Frame.Add(character.bounds.center.y);
            }
            if (GameInfo.Instance.IsPause || isStopRun || GameInfo.Instance.isBossSpaceDisappear) return;
            // Boss reward time and win use a bare run-and-fall move that ignores jumps, slings and
            // arcs.
            if (GameInfo.Instance.isBossSpace && GameInfo.Instance.isBossSpaceRewardTime)
            {
                moveDelta.x = GameInfo.Instance.curRunSpeed * Time.deltaTime;
                moveDelta.y -= GameInfo.Instance.curGraity * Time.deltaTime;
                character.Move(moveDelta * Time.deltaTime);
                return;
            }
            if (GameInfo.Instance.IsWin)
            {
                PartnerController.Instance.UpdatePartnerPos(this.transform.position);
                moveDelta.x = GameInfo.Instance.curRunSpeed * Time.deltaTime;
                moveDelta.y -= GameInfo.Instance.curGraity * Time.deltaTime;
                character.Move(moveDelta * Time.deltaTime);
                if (character.isGrounded)
                {
                    animatorManager.Run();
                }
                return;
            }
            if(isMoveToRoad)
            {
                isMoveToRoad = false;
                CameraFollow.instace.AdjustCameraPosInstantly(this.transform.position);
            }
            else
            {
                CameraFollow.instace.UpdatePos(this.transform.position, character.isGrounded);
            }

            // While a handler drags the role back, the camera follows but the controller is not
            // moved here.
            if(isDragRoleToRoad)
            {
                return;
            }
            //控制伙伴位置
            PartnerController.Instance.UpdatePartnerPos(this.transform.position);

            animatorManager.IsGround = character.isGrounded;

            // Path movement owns the transform through DOTween or splineMove, so the controller is
            // not moved.
            if (isGoingPath) return;

            // While attached to a sling nothing moves; after LeaveSling the role falls under
            // gravity alone until grounded, then StopSling ends the branch.
            if (isSling || !isEndSling)
            {
                if (!isSling)
                {
                    moveDelta.y -= GameInfo.Instance.curGraity * Time.deltaTime;
                    character.Move(moveDelta * Time.deltaTime);
                    if (character.isGrounded)
                    {
                        StopSling();
                    }
                }
                return;
            }

            if (isGotoTarget)
            {
                // Slerps between the offsets of the two ends from a center lowered by centerDelta,
                // then adds the center back. Example: 0 to (10,0,0) with delta 0.1 gives center
                // (5,-0.1,0) and offsets (-5,0.1,0) and (5,0.1,0); halfway the role sits near
                // (5,4.9,0), so a larger delta flattens the arc.
                Vector3 Center = (sunrise + sunset) * 0.5f;
                Center -= centerDelta;
                Vector3 riseRelCenter = sunrise - Center;
                Vector3 setRelCenter = sunset - Center;
                float fracComplete = (Time.time - startTime) / journeyTime;
                // Vector3.Slerp clamps the fraction to 0..1, so a late step still ends exactly at
                // sunset.
                this.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
                this.transform.position += Center;
                // Once the arc ends, gravity, input latches, spring animation, animator speed and
                // camera follow speed are reset in one step.
                if (fracComplete >= 1f)
                {
                    if (!isTreadMonsTarget)
                        moveDelta.y = 0;
                    GameInfo.Instance.curGraity = GameInfo.Instance.originGraity;
                    isGotoTarget = false;
                    isTouchJump = false;
                    isTouchAttack = false;
                    animatorManager.SetSpringState(false);
                    animatorManager.SetSpeed(1);
                    CameraFollow.instace.RecoverFollowSpeed();
                    CameraFollow.instace.AdjustCameraPos();
                }
                // A zero move still runs the controller's move, which refreshes its collision
                // flags such as isGrounded while the transform is set directly.
                character.Move(Vector3.zero);
                return;
            }

            if (isGotoDistantPlace)
            {
                Vector3 Center = (sunrise + sunset) * 0.5f;
                Center -= centerDelta;
                Vector3 riseRelCenter = sunrise - Center;
                Vector3 setRelCenter = sunset - Center;
                float fracComplete = (Time.time - startTime) / journeyTime;
                // The stop call only clears the flag; this step still places the role at the arc's
                // end minus the full (0.35,0.65,0) offset.
                if (fracComplete >= 1f)
                {
                    StopGoToDistantPlace();
                }
                this.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
                // Adds a drift that grows with the fraction, so by the end the role sits 0.35 back
                // and 0.65 below the plain arc.
                this.transform.position += Center - new Vector3(0.35f, 0.65f, 0f) * fracComplete;
                return;
            }

            if (isHanging)
            {
                if (GameInfo.Instance.curGraity < GameInfo.Instance.originGraity)
                {
                    GameInfo.Instance.curGraity += hangDownGraityChangeSpeed * Time.deltaTime;
                }
            }

            // Airborne: gravity is applied first, then one of attack hold, flight lock or falling
            // ramp adjusts it.
            if (!character.isGrounded)
            {
                //在空中
                moveDelta.y -= GameInfo.Instance.curGraity * Time.deltaTime;
                if (isAttacking)
                {
                    // The test also holds for downward speeds, so an attack in the air cancels any
                    // fall as well as a slow rise.
                    if (moveDelta.y < 1f)
                    {
                        //4、在空中并且在攻击中的时候，如果下落速度趋近于0，就0，对抗常规第一个修改
                        moveDelta.y = 0;
                    }
                }
                else if (isFly)
                {
                    // Flight keeps a constant height.
                    moveDelta.y = 0;
                }
                else if (moveDelta.y < 0f && !isHanging)
                {
                    if (curJumpCount > 2 && curJumpCount < maxJumpTimes)
                    {
                        dropGraityChangeSpeed = 0;
                    }
                    else
                    {
                        dropGraityChangeSpeed = jumpDownGraityChangeOrigSpeed;
                    }
                    GameInfo.Instance.curGraity += dropGraityChangeSpeed * Time.deltaTime;//重力越来越大
                    //2、在空中不左右跳，没攻击，先慢后快的下落，跳起慢慢受重力影响对抗常规第二个修改
                }
                // While rising, gravity is pushed back toward originGraity after the second and
                // multi jumps have changed it.
                if (moveDelta.y > 0 && !isHanging)
                {
                    if (GameInfo.Instance.curGraity < GameInfo.Instance.originGraity)
                    {
                        GameInfo.Instance.curGraity += jumpUpGraityChangeSpeed;
                    }
                    else
                    {
                        GameInfo.Instance.curGraity = GameInfo.Instance.originGraity;
                    }
                    //1、在空中主动跳起，默认可触发
                }

                // A fall faster than 3 without a counted jump (walking off an edge) counts as
                // airborne and plays the drop animation, unless sliding on a strop, mid-arc, on a
                // dead line or in a fast run.
                if (curJumpCount == 0 && moveDelta.y < -3 && !isStrop && isGotoTargetEnd && !isTouchDeadLine && !isFastRun)
                {
                    isNotAtLand = true;
                    animatorManager.Drop();
                }
            }
            else
            {
                // Landing needs downward motion; touching ground while moving up does not reset
                // anything.
                if (moveDelta.y < 0f)
                {
                    //落地
                    if (isNotAtLand)
                    {
                        isNotAtLand = false;

                        //播放落地特效
                        PlayDustParticle();
                        CameraFollow.instace.AdjustCameraPos();
                        moveDelta.y = 0;
                        animatorManager.ResetDrop();
                        isBounce = false;
                        isBounceDownToRoad = true;
                        isHanging = false;
                        isGotoTargetEnd = true;
                        animatorManager.IsBounce = false;
                        hangJumpCount = 0;
                        if (isDeadFly)
                        {
                            isDeadFly = false;
                            isStopRun = true;
                            GameInfo.Instance.RoleInfo.CurHp = 0;
                        }
                    }
                    // Every grounded step with downward motion restores gravity and zeroes the
                    // jump and attack counters, which is what makes ground attacks unlimited.
                    GameInfo.Instance.curGraity = GameInfo.Instance.originGraity;
                    curJumpCount = 0;
                    thisJumpAttackTimesCount = 0;
                    if (isDead)
                    {
                        isStopRun = true;
                    }
                }
            }

            if (isFly)
            {
                // Flight moves three times the run speed.
                moveDelta.x = GameInfo.Instance.curRunSpeed * 3 * Time.deltaTime;
            }
            else if (!isHanging && !character.isGrounded && !GameInfo.Instance.isBossSpace)
            {
                //左右跳耗时较长，在空中期间移动距离小
                if (curJumpCount == 1)
                {
                    // The first jump only covers 0.65 of the run speed unless attacking; at speed
                    // 10 that is 6.5 before the deltaTime factors.
                    moveDelta.x = GameInfo.Instance.curRunSpeed * (isAttacking ? 1f : 0.65f) * Time.deltaTime;
                }
                else if (curJumpCount == 2)
                {
                    moveDelta.x = GameInfo.Instance.curRunSpeed * 1 * Time.deltaTime;
                }
                else if (curJumpCount > 2)
                {
                    moveDelta.x = GameInfo.Instance.curRunSpeed * 1 * Time.deltaTime;
                }
            }
            else if (!isHanging && isBounceDownToRoad)
            {
                //常规移动距离
                moveDelta.x = GameInfo.Instance.curRunSpeed * Time.deltaTime;
            }
            character.Move(moveDelta * Time.deltaTime);
            // Any step that moves less than 0.02 horizontally counts as standing; the camera and
            // background are told once per change through isStay.
            if (character.velocity.x < 0.02f)
            {
                if (!isStay)
                {
                    isStay = true;
                    Stay();
                    CameraFollow.instace.isRoleStay = true;
                    BackgroundControllor.Instance.StopMove();
                }
            }
            else
            {
                isStay = false;
                animatorManager.IsMoveForward = true;
                CameraFollow.instace.isRoleStay = false;
                BackgroundControllor.Instance.StartMove();
            }

            // Falling below y = -50 is treated like touching a dead line.
            if (transform.position.y < -50f)
            {
                TouchDeadLine();
            }

            //加速
            if (!isStay && !GameInfo.Instance.isBossSpace && !GameInfo.Instance.isEnlargeSpace)
            {
                // Distance grows by the truncated horizontal velocity each step. In findGem and
                // overLess modes past the minimum distance, every 1000 of it adds one speed step:
                // at velocity 12.7 each step adds 12, and the 84th step reaches 1008, leaving 8
                // toward the next step.
                GameInfo.Instance.Distance += (int) character.velocity.x;
                if(GlobalVarMgr.CurFightType == FightType.findGem || GlobalVarMgr.CurFightType == FightType.overLess)
                {
                   int minDistance = CsvDataBase<RunSceneConfigData>.Instance.GetMinDistanceNotAdd(GameInfo.GetRunSceneConfigDataId());
                   if (GameInfo.Instance.Distance > minDistance)
                   {
                       GameInfo.Instance.distance1000 += (int) character.velocity.x;
                       if (GameInfo.Instance.distance1000 > 1000)
                       {
                           GameInfo.Instance.distance1000 -= 1000;
                           // The check uses the speed before the increment, so one step can pass
                           // maxRunSpeed; the next crossing clamps both speeds to it.
                           if(GameInfo.Instance.curRunSpeed < GameInfo.Instance.maxRunSpeed)
                           {
                            GameInfo.Instance.tmpRunSpeed +=CsvDataBase<RunSceneConfigData>.Instance.GetEachAddSpeed(GameInfo.GetRunSceneConfigDataId());
                            GameInfo.Instance.curRunSpeed += CsvDataBase<RunSceneConfigData>.Instance.GetEachAddSpeed(GameInfo.GetRunSceneConfigDataId());
                           }
                           else
                           {
                            GameInfo.Instance.tmpRunSpeed = GameInfo.Instance.maxRunSpeed;
                            GameInfo.Instance.curRunSpeed = GameInfo.Instance.maxRunSpeed;
                           }
                       }
                   }
                }
            }
        }

		/// <summary>
		/// Consumes the input latches once per frame while no pause, win, death, boss transition,
		/// path or arc is active; flying discards them.
		/// </summary>
		void Update()
        {
            if (GameInfo.Instance.IsPause || GameInfo.Instance.IsWin || isDead || GameInfo.Instance.isBossSpaceDisappear ||GameInfo.Instance.isBossSpaceRewardTime) return;
            if (isGoingPath || isGotoTarget) return;
            
            if (isFly)
            {
                isTouchJump = false;
                isTouchAttack = false;
                return;
            }
            if (isTouchAttack || jumpN2AttackEnabled)
            {
                // The latch is cleared even when the checks below block the attack, so a blocked
                // tap is not kept for later.
                isTouchAttack = false;
                if (isBounce || !isEndSling) return;
                if (thisJumpAttackTimesCount < onceJumpMaxAttackTimes)
                {
                    // An air attack starts only when no attack is running and counts against this
                    // jump's limit; a ground attack does not count, and landing resets the counter
                    // anyway.
                    if (!character.isGrounded)
                    {
                        //onie2.0如果正在攻击中的话，无法通过再触发攻击来推迟它的下落
                        if (!isAttacking)
                        {
                            thisJumpAttackTimesCount++;
                            jumpN2AttackEnabled = false;
                            animatorManager.ResetAttackState();
                            animatorManager.Attack();
                            // Inside the enlarge space attacks hit its special items, elsewhere
                            // the monsters.
                            if (GameInfo.Instance.isEnlargeSpace)
                            {
                                EnlargeSpaceCheck.Instance.AttackSSItem();
                            }
                            else
                            {
                                MonsterCheck.Instance.AttackMonster();
                            }
                            lastedAttackTime = Time.time;
                        }
                    }
                    else
                    {
                        animatorManager.Attack();
                        if (GameInfo.Instance.isEnlargeSpace)
                        {
                            EnlargeSpaceCheck.Instance.AttackSSItem();
                        }
                        else
                        {
                            MonsterCheck.Instance.AttackMonster();
                        }
                        lastedAttackTime = Time.time;
                    }
                }
            }

            if (isTouchJump)
            {
                isTouchJump = false;
                if (isSling)
                {
                    // A jump while on a sling launches with the stored slingJumpDelta, then
                    // detaches.
                    moveDelta = slingJumpDelta;
                    LeaveSling();
                }
                else if (isHanging)
                {
                    // Hang jumps need isBounce or isBounceDownToRoad set; only the first one
                    // applies hangJumpDelta, and a negative x starts a backward bounce that stops
                    // normal forward running until the next forward jump or landing.
                    if (!isBounce && !isBounceDownToRoad)
                        return;
                    hangJumpCount++;
                    if (hangJumpCount < 2)
                    {
                        moveDelta = hangJumpDelta;
                        if (moveDelta.x < 0)
                        {
                            animatorManager.IsBounce = true;
                            isBounce = true;
                            isBounceDownToRoad = false;
                        }
                        else
                        {
                            isBounceDownToRoad = true;
                            animatorManager.BounceJump();
                        }
                    }
                }
                //一段跳

                else if (curJumpCount == 0)
                {
                    if (isGotoDistantPlace)
                    {
                        StopGoToDistantPlace();
                    }
                    thisJumpAttackTimesCount = 0;
                    onceJumpMaxAttackTimes = 2;
                    PlayDustParticle();
                    isNotAtLand = true;
                    curJumpCount++;
                    moveDelta.y = jumpValue;
                    GameInfo.Instance.curGraity = jumpGraityValue;
                    animatorManager.Jump();
                    AudioManger.Instance.PlaySound(AudioManger.SoundName.G_Jump);
                }
                    //二段跳
                else if (curJumpCount == 1)
                {
                    thisJumpAttackTimesCount = 0;
                    onceJumpMaxAttackTimes = 1;
                    jumpN2AttackEnabled = false;
                    PlayTwiceJumpParticle(true);
                    curJumpCount++;
                    moveDelta.y = twiceJumpValue;
                    GameInfo.Instance.curGraity = GameInfo.Instance.originGraity * 3;
                    animatorManager.JumpTwice();
                    AudioManger.Instance.PlaySound(AudioManger.SoundName.G_SecondJump);
                    AudioManger.Instance.PlaySound(AudioManger.SoundName.G_SecondJump_Exert);
                }
                    //多段
                else if (curJumpCount > 1 && isSilkSkill)
                {
                    ResetSilkSkillTrriger();
                    thisJumpAttackTimesCount = 0;
                    onceJumpMaxAttackTimes = 1;
                    curJumpCount++;
                    moveDelta.y = multiJumpValue;
                    GameInfo.Instance.curGraity = GameInfo.Instance.originGraity * 2;
                    //上步二次跳的时候已经调用过JumpTwice
                    if (!isAttacking)
                    {
                        animatorManager.JumpTwice();
                    }
                    AudioManger.Instance.PlaySound(AudioManger.SoundName.G_SecondJump);
                }
            }
        }

        /// <summary>
        /// Hang, GoPath, GoStrop and GoSling ignore calls while dead, dead-flying or flying.
        /// </summary>
        private bool IsUnEffectState ()
        {
            return isDead || isDeadFly || isFly;
        }

        //跳到目标位置，指定跳起位置和目标位置
        public void GoToTarget(Vector3 delta, float cruveValue = 0.1f, float useTime = 1, SpringType type = SpringType.Forward, bool isTreadMons = false)
        {
            CameraFollow.instace.ChangeFollowSpeed(new Vector3(80, 10, 10), 0.5f);
            startTime = Time.time;
            sunset = delta;
            sunrise = this.transform.position;
            centerDelta = new Vector3(0, cruveValue, 0);
            journeyTime = useTime;

            isGotoTarget = true;
            isTreadMonsTarget = isTreadMons;
            isNotAtLand = true;
            isGotoTargetEnd = false;
            isTouchJump = false;
            isTouchAttack = false;
            if (type == SpringType.Forward)
            {
                animatorManager.SetSpringState(true);
                animatorManager.SpringForward(useTime);
            }
            else if (type == SpringType.Side)
            {
                animatorManager.SetSpringState(true);
                animatorManager.SpringSide(useTime);
            }
            else
            {
                animatorManager.SetSpringState(true);
                animatorManager.SpringPersistent(useTime);
            }
        }

        //跳到目标位置，指定跳起位置和目标位置
        private bool isFastRun = false;
        /// <summary>
        /// Starts a rolling arc that drifts back and down as it goes. It is ignored while flying or
        /// on a dead line, and resets curJumpCount so a first jump is available and cancels the
        /// roll.
        /// </summary>
        public void GoToDistantPlace(Vector3 delta, float cruveValue = 0.1f, float useTime = 1)
        {
            if(isFly || isTouchDeadLine)
            {
                return;
            }
            CameraFollow.instace.ChangeFollowSpeed(new Vector3(2, 10, 4),0.8f);
            AudioManger.Instance.PlaySound(AudioManger.SoundName.G_Roll);
            startTime = Time.time;
            sunset = delta;
            sunrise = this.transform.position;
            centerDelta = new Vector3(0, cruveValue, 0);
            journeyTime = useTime;

            isGotoDistantPlace = true;
            isNotAtLand = true;
            isTouchAttack = false;
            isTouchJump = false;
            curJumpCount = 0;
            animatorManager.IsStrop = true;
        }

        /// <summary>
        /// Ends the rolling arc, its strop animation, camera speed change and roll sound; also
        /// called when the arc completes, on a first jump, and on a dead-line touch that costs HP.
        /// </summary>
        public void StopGoToDistantPlace()
        {
            isGotoDistantPlace = false;
            animatorManager.IsStrop = false;
            CameraFollow.instace.RecoverFollowSpeed();
            AudioManger.Instance.StopSound(AudioManger.SoundName.G_Roll);
        }

        /// <summary>
        /// Zeroes gravity and vertical speed and stores the jump delta; FixedUpdate then lets
        /// gravity regrow at hangDownGraityChangeSpeed. A negative x turns on the climb animation,
        /// otherwise the hang jump count restarts.
        /// </summary>
        public void Hang(Vector3 jumpDelta)
        {
            if (IsUnEffectState()) return;
            GameInfo.Instance.curGraity = 0;
            moveDelta.y = 0;
            hangJumpDelta = jumpDelta;
            isHanging = true;
            if (jumpDelta.x < 0)
            {
                animatorManager.IsClimb = true;
            }
            else
            {
                hangJumpCount = 0;
            }
        }

        /// <summary>
        /// Restores base gravity; forward hangs also clear the bounce flags and, when
        /// isBounceDownToRoad is false, stop horizontal motion.
        /// </summary>
        public void HangExit()
        {
            GameInfo.Instance.curGraity = GameInfo.Instance.originGraity;
            if (hangJumpDelta.x < 0)
            {
                animatorManager.IsClimb = false;
            }
            else
            {
                isBounce = false;
                animatorManager.IsBounce = false;
                hangJumpCount = 0;
                if (!isBounceDownToRoad)
                {
                    moveDelta.x = 0f;
                }
            }
        }

        /// <summary>
        /// Moves along a SWS path with a splineMove component, reusing one if present; with
        /// timeValue set to time, the speed field holds the duration. isGoingPath stays true, so
        /// FixedUpdate and Update stand aside until StopGoPath.
        /// </summary>
        public void GoRoll(PathManager pm, float time)
        {
            splineMove sm = GetComponent<splineMove>();
            if (sm == null)
            {
                sm = gameObject.AddComponent<splineMove>();
            }
            isGotoTarget = false;
            isGoingPath = true;
            isNotAtLand = true;
            CameraFollow.instace.ChangeFollowSpeed(new Vector3(5, 10, 10), 0);
            sm.onStart = false;
            sm.pathContainer = pm;
            sm.pathType = DG.Tweening.PathType.CatmullRom;
            sm.pathMode = DG.Tweening.PathMode.Full3D;      //path 三维（才配置）   ignore 只解析路线（建议）  sidescroller2d 二维
            sm.speed = time;
            sm.timeValue = splineMove.TimeValue.time;
            sm.loopType = splineMove.LoopType.none;
            sm.lookAhead = 0f;
            sm.lockRotation = DG.Tweening.AxisConstraint.Z;
            ActorRoleTrans.localRotation = Quaternion.Euler(0, 0f, 0f);
            animatorManager.IsSlide = true;
            PlaySpeedUpSlideParticle(true);
           
            sm.StartMove();
        }

        //通过播放轨迹
        public void GoPath(Vector3[] pathPoints, float time, Vector3 cameraDeltaPos, GoPathAnimationType animType)
        {
            if (IsUnEffectState()) return;
            isGotoTarget = false;
            isGoingPath = true;
            isNotAtLand = true;
            CameraFollow.instace.ChangeFollowSpeed(new Vector3(80, 10, 10), 0.5f);
            if (animType == GoPathAnimationType.Slide)
            {
                // Runs in the fixed update loop to stay in step with physics; GoPathUpdate removes
                // the roll that the look-at adds.
                transform.DOPath(pathPoints, time, PathType.CatmullRom, PathMode.Full3D, 10, Color.red).SetUpdate(UpdateType.Fixed).SetEase(Ease.Linear)
                    .SetLookAt(0.01f).OnUpdate(GoPathUpdate);
                ActorRoleTrans.localRotation = Quaternion.Euler(0, 0f, 0f);
                animatorManager.IsSlide = true;
                PlaySpeedUpSlideParticle(true);
            }
            else if (animType == GoPathAnimationType.HangProp)
            {
                transform.DOPath(pathPoints, time, PathType.CatmullRom, PathMode.Sidescroller2D, 10, Color.red).SetUpdate(UpdateType.Fixed)
                    .SetEase(Ease.Linear);
                animatorManager.IsStrop = true;
            }
            else if (animType == GoPathAnimationType.FlyProp)
            {
                animatorManager.transform.localPosition = new Vector3(0, 0, 0);
                transform.DOPath(pathPoints, time, PathType.Linear, PathMode.Sidescroller2D, 10, Color.red).SetUpdate(UpdateType.Fixed)
                    .SetEase(Ease.Linear);
                Magnet(time, MagnetCheck.MagnetColliderType.Large);
                animatorManager.IsFly = true;
                SkateboardSkin.gameObject.SetActive(true);
                isFly = true;
                skateboardMgr.Dash();
                FlyParticle (true);
            }
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        private void GoPathUpdate()
        {
            // Keeps pitch and yaw from the look-at but forces the z angle to 0.
            transform.localRotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0);
        }

        /// <summary>
        /// Kills this transform's tweens without completing them and undoes every path mode's
        /// flags, animations, particles, model offset and rotations.
        /// </summary>
        public void StopGoPath()
        {
            transform.DOKill(false);
            isGoingPath = false;
            isFly = false;
            CameraFollow.instace.RecoverFollowSpeed();
            CameraFollow.instace.AdjustCameraPos();
            animatorManager.IsSlide = false;
            animatorManager.IsRoll = false;
            animatorManager.IsStrop = false;
            animatorManager.IsFly = false;
            HangPathBalloon.SetActive(false);
            skateboardMgr.HideSkateboard();
            isTouchAttack = false;
            isTouchJump = false;
            PlaySpeedUpSlideParticle(false);
            FlyParticle (false);
            animatorManager.transform.localPosition = new Vector3(0, -0.11f, 0);
            ActorRoleTrans.localRotation = Quaternion.Euler(0, 90, 0);
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        /// <summary>
        /// While isStrop is set, falling does not start the drop animation; StopStrop ends the
        /// sound and state.
        /// </summary>
        public void GoStrop()
        {
            if (IsUnEffectState()) return;
            AudioManger.Instance.PlaySound(AudioManger.SoundName.G_Roll);
            isStrop = true;
            animatorManager.IsStrop = true;
        }

        public void StopStrop()
        {
            AudioManger.Instance.StopSound(AudioManger.SoundName.G_Roll);
            isStrop = false;
            animatorManager.IsStrop = false;
        }

        /// <summary>
        /// Saves the current speed in tmpRunSpeed and multiplies it; StopFastRun restores
        /// tmpRunSpeed. Example: 10 with ratio 1.5 runs at 15 and returns to 10, plus any speed
        /// steps FixedUpdate added to tmpRunSpeed meanwhile.
        /// </summary>
        public void FastRun(float speeRunSpeedRatiod)
        {
            isFastRun = true;
            GameInfo.Instance.tmpRunSpeed = GameInfo.Instance.curRunSpeed;
            GameInfo.Instance.curRunSpeed *= speeRunSpeedRatiod;
        }

        public void StopFastRun()
        {
            isFastRun = false;
            GameInfo.Instance.curRunSpeed = GameInfo.Instance.tmpRunSpeed;
        }

        /// <summary>
        /// Launch velocity stored by GoSling and applied by the next jump tap.
        /// </summary>
        private Vector3 slingJumpDelta;

        /// <summary>
        /// Parents the role to the sling object and tweens it into local position (-0.26,-8,0) over
        /// 0.3 s; the role stays there until a jump tap calls LeaveSling.
        /// </summary>
        public void GoSling(Transform slingObj, Vector3 jumpDelta)
        {
            if (IsUnEffectState()) return;
            isSling = true;
            isEndSling = false;
            slingJumpDelta = jumpDelta;
            animatorManager.IsStrop = true;
            transform.SetParent(slingObj);
            transform.localRotation = Quaternion.Euler(Vector3.zero);
            transform.DOLocalMove(new Vector3(-0.26f,-8), 0.3f, false);
        }

        public void LeaveSling()
        {
            // Only acts while attached; it kills the attach tween, unparents the role and plays
            // the jump animation, and FixedUpdate then lets it fall until landing.
            if (!isSling) return;
            isSling = false;
            transform.DOKill(false);
            animatorManager.IsStrop = false;
            animatorManager.Jump();
            transform.SetParent(null);
            transform.localRotation = Quaternion.Euler(Vector3.zero);
        }

        public void StopSling()
        {
            isEndSling = true;
        }

        /// <summary>
        /// Ignored in the boss and enlarge spaces and during a drag. A stored pit chance is spent
        /// first and returns the role without HP loss; otherwise one HP is lost and CheckHP decides
        /// between death and returning to the road.
        /// </summary>
        public void TouchDeadLine()
        {
            if (GameInfo.Instance.isBossSpace || GameInfo.Instance.isEnlargeSpace || isDragRoleToRoad == true) return;
            isTouchDeadLine = true;
            //允许从地刺弹起
            if (theresDragFromPitChance)
            {
                theresDragFromPitChance = false;
                MoveRoleToRoad();
            }
            //不允许从地刺弹起
            else
            {
                GameInfo.Instance.RoleInfo.CurHp--;
                if (isGotoDistantPlace)
                {
                    StopGoToDistantPlace();
                }
                CheckHP();
            }
        }

        /// <summary>
        /// At zero or less HP the game controller handles death; otherwise the role is returned to
        /// the road with a sound and the reborn particle.
        /// </summary>
        public void CheckHP()
        {
            //死亡
            if (GameInfo.Instance.RoleInfo.CurHp <= 0)
            {
                GameController.Instance.Die();
            }
            //获得弹簧卡，回弹回路面
            else
            {
                AudioManger.Instance.PlaySound(AudioManger.SoundName.Role_Dub_Hole);
                MoveRoleToRoad();
                RebornParticle(true);
            }
        }

        /// <summary>
        /// Arms a single free return from a pit; a second call before it is used replaces the
        /// stored handler.
        /// </summary>
        public void AddDragFromPitChance(rebornHandle rebornEvent)
        {
            theresDragFromPitChance = true;
            this.rebornEvent = rebornEvent;

        }

        /// <summary>
        /// When the safe point is at or past the x of the current section's first leave collider,
        /// that collider becomes SectionCheck.preCollider, both collider lists are emptied and the
        /// next section is created.
        /// </summary>
        private void CheckSection(Vector3 rebornSafePos)
        {
            if (SectionMgr.Instance.CurSectionList.leaveColliderList.Count > 0)
            {
                if (SectionMgr.Instance.CurSectionList.leaveColliderList[0].position.x <= rebornSafePos.x)
                {
                    SectionCheck.preCollider = SectionMgr.Instance.CurSectionList.leaveColliderList[0].GetComponent<Collider>();
                    SectionMgr.Instance.CurSectionList.enterCollderList.Clear();
                    SectionMgr.Instance.CurSectionList.leaveColliderList.Clear();
                    SectionMgr.Instance.CurSectionList.CreateNextSection();
                }
            }
        }

        //人物矫正至路面
        public void MoveRoleToRoad()
        {
            rebornSafePos = SectionMgr.Instance.CurSectionList.GetNearestSafeRebornPointPos(transform.position);
            CheckSection(rebornSafePos);

            if (rebornEvent != null)
            {
                isDragRoleToRoad = true;
                CameraFollow.instace.isOnRoadRealtimeFollowMode = true;
                animatorManager.IsDrag = true;
                rebornEvent(rebornSafePos,() => {
                    isTouchDeadLine = false;
                    isMoveToRoad = true;
                    isDragRoleToRoad = false;
                    CameraFollow.instace.isOnRoadRealtimeFollowMode = false;
                    animatorManager.IsDrag = false;
                });
                rebornEvent = null;
            }
            else
            {
                isTouchDeadLine = false;
                isMoveToRoad = true;
                RoleIsOverPit = false;
                transform.position = rebornSafePos;
            }
        }

        public void SilkSkillTrriger()
        {
            isSilkSkill = true;
        }

        public void ResetSilkSkillTrriger()
        {
            isSilkSkill = false;
        }

        public void Sprint(float speed, float time)
        {
        }

        /// <summary>
        /// Does nothing if a one-hit shield is already on, so shields never stack.
        /// </summary>
        public void OneceShield()
        {
            if (isOneceShield)
            {
                return;
            }
            isOneceShield = true;
            ShieldParticle(true);
        }

        /// <summary>
        /// After the hit, a remaining shield prop re-arms a one-hit shield at once and is spent;
        /// the break sound plays either way.
        /// </summary>
        public void EndOneceShield()
        {
            isOneceShield = false;
            ShieldParticle(false);
            ChangeToCheck.Instance.StartWave(ChangeToCheck.ChangeType.ToNone);
            int shieldNum = GameInfo.Instance.PropCheck.Shield;
            if (shieldNum > 0)
            {
                OneceShield();
                GameInfo.Instance.PropCheck.Shield--;
            }
            AudioManger.Instance.PlaySound(AudioManger.SoundName.G_ShieldBreak);
        }

        /// <summary>
        /// Ignored when any shield is on or when time is shorter than timeShield left from the last
        /// run. The countdown coroutine is started by name.
        /// </summary>
        public void Shield(float time,bool showParticle = true)
        {
            if (isOneceShield || isShield)
            {
                return;
            }
            if (time < timeShield)
            {
                return;
            }
            isShield = true;
            ShieldParticle(showParticle);
            timeShield = time;
            StartCoroutine("IEShield");
        }

        /// <summary>
        /// Counts the shield down by frame time and stands still while paused; 1 s at 0.02 s per
        /// frame lasts about 50 unpaused frames.
        /// </summary>
        IEnumerator IEShield()
        {
            while (timeShield > Time.deltaTime)
            {
                while (GameInfo.Instance.IsPause)
                {
                    yield return null;
                }
                timeShield -= Time.deltaTime;
                yield return null;
            }
            isShield = false;
            ShieldParticle(false);
        }

        /// <summary>
        /// Ignored when shorter than the remaining time; otherwise it replaces the remaining time
        /// and restarts the countdown by name, so a longer magnet extends the current one.
        /// </summary>
        public void Magnet(float time, MagnetCheck.MagnetColliderType type = MagnetCheck.MagnetColliderType.Large)
        {
            if (time < timeMagnet)
            {
                return;
            }
            isMagnet = true;
            timeMagnet = time;
            MagnetCheck.Instance.Magnet(type);
            StopCoroutine("IEMagnet");
            StartCoroutine("IEMagnet");
            MagnetParticle(true);
        }

        IEnumerator IEMagnet()
        {
            while (timeMagnet > Time.deltaTime)
            {
                while (GameInfo.Instance.IsPause)
                {
                    yield return null;
                }
                timeMagnet -= Time.deltaTime;
                yield return null;
            }
            // When the time runs out the magnet collider goes back to the small size.
            MagnetCheck.Instance.Magnet(MagnetCheck.MagnetColliderType.Small);
            isMagnet = false;
            MagnetParticle(false);
        }

        /// <summary>
        /// Ignored while a dash runs. Saves the current speed, tweens curRunSpeed to dashSpeed over
        /// 0.8 s and shows the board; DashIE tweens back to tmpRunSpeed after time seconds.
        /// </summary>
        public void Dash(float time)
        {
            if (isDash)
            {
                Debug.Log("No double Dash");
                return;
            }
            isDash = true;
            animatorManager.Dash();
            skateboardMgr.Dash();
            animatorManager.transform.localPosition = new Vector3(0, 0, 0);
            GameInfo.Instance.tmpRunSpeed = GameInfo.Instance.curRunSpeed;
            DOTween.To(() => GameInfo.Instance.curRunSpeed, x => GameInfo.Instance.curRunSpeed = x, GameInfo.Instance.dashSpeed, 0.8f);
            StartCoroutine(DashIE(time));
        }

        IEnumerator DashIE(float time)
        {
            // WaitForSeconds uses scaled time and does not watch the game's pause flag.
            yield return new WaitForSeconds(time);
            animatorManager.Run();
            DOTween.To(() => GameInfo.Instance.curRunSpeed, x => GameInfo.Instance.curRunSpeed = x, GameInfo.Instance.tmpRunSpeed, 0.8f);
            animatorManager.transform.localPosition = new Vector3(0, -0.11f, 0);
            skateboardMgr.HideSkateboard();
            isDash = false;
        }

        //开始闪烁特效
        public void ChangeWave(ChangeToCheck.ChangeType type)
        {
            //发送消息到全屏变色特效
            ChangeToCheck.Instance.StartWave(type);
        }

        public void MonsterSpaceBorn()
        {
            // Grows the root from 0 to scale 1 over 1 s; ExitMonsterSpace sets it back to the
            // normal 1.15.
            transform.localScale = Vector3.zero;
            transform.DOScale(1, 1).SetEase(Ease.OutCubic);
        }

        public void ExitMonsterSpace()
        {
            transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
        }

        public void EnlargeSpaceBorn()
        {
            // Grows the root from 0 to scale 8 over 0.8 s; ExitEnlargeSpace sets it back to 1.15.
            transform.localScale = Vector3.zero;
            transform.DOScale(8, 0.8f).SetEase(Ease.OutCubic);
        }

        public void ExitEnlargeSpace()
        {
            transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);
        }

        public void TouchObstacle(bool beHit)
        {
            // Plays the hit animation whatever beHit holds.
            animatorManager.Behit();
        }

        public void JumpDouble(float time)
        {
        }

        public void Multiply(float time)
        {
        }

        public void Win()
        {
            animatorManager.StartGame();
        }

        /// <summary>
        /// Deactivating the object runs OnDisable, which also removes the pause handler.
        /// </summary>
        public void WinStopRun()
        {
            isStopRun = true;
            gameObject.SetActive(false);
        }

        #region ParticleSystem
        //角色特效
        private SpawnPool particlePool;
        private ParticleSystem attack1Particle;
        private ParticleSystem attack2Particle;
        private ParticleSystem attack3Particle;
        private ParticleSystem shieldParticle;
        private ParticleSystem magnetParticle;
        private ParticleSystem speedUpSlideParticle;
        private ParticleSystem restorePowerParticle;
        private ParticleSystem rebornParticle;
        private ParticleSystem deadParticle;
        private ParticleSystem flyParticle;
        //道具得分表现
        private ParticleSystem getGoldParticle;
        private ParticleSystem getScoreParticle;
        private ParticleSystem getSilverParticle;

        private ParticleSystem twiceJumpParticle;
        private ParticleSystem dustParticle;
        private ParticleSystem biggerParticle;
        private ParticleSystem tianShenParticle;
        private ParticleSystem honghuangParticle;
        private ParticleSystem leidianAtkParticle;
        private ParticleSystem leidianActivateParticle;
        private ParticleSystem leidianParticle1;
        private ParticleSystem leidianParticle2;
        // 启动游戏的经典特效
        private ParticleSystem startGameParticle; 

        /// <summary>
        /// Spawns every effect from ParticlePool under the role, inactive until played. A name
        /// missing from the pool leaves its field null, and PlayParticle skips null effects.
        /// </summary>
        private void InitParticle()
        {
            particlePool = PoolManager.Pools["ParticlePool"];
            // Attack effects are named AttackEffectName plus 1, 2 or 3 and picked by RoleModel's
            // 1-based current role id.
            attack1Particle = InitPS(RoleModel.Instance.RoleList[RoleModel.Instance.CurRoleId - 1].AttackEffectName + "1");
            attack2Particle = InitPS(RoleModel.Instance.RoleList[RoleModel.Instance.CurRoleId - 1].AttackEffectName + "2");
            attack3Particle = InitPS(RoleModel.Instance.RoleList[RoleModel.Instance.CurRoleId - 1].AttackEffectName + "3");
            shieldParticle = InitPS("ATM3_HuDun(xg)");
            rebornParticle = InitPS("Js_FuHuo");

            //可通用，粒子特效是UI类型
            getGoldParticle = InitPS("C_JB");
            getScoreParticle = InitPS("C_JF");
            magnetParticle = InitPS("XiFu");
            // Silver reuses the gold prefab name but spawns its own instance.
            getSilverParticle = InitPS("C_JB");

            twiceJumpParticle = InitPS("HuiChen_FX", new Vector3(0, -0.35f, 0));
            dustParticle = InitPS("HuiChen_FX");
            speedUpSlideParticle = InitPS("JiaSu_Chan", new Vector3(0.36f, 0f, 0));
            restorePowerParticle = InitPS("JiaXue");
            deadParticle = InitPS("Role_Death_FX");
            flyParticle = InitPS("JN_chonchi_FX");
            biggerParticle = InitPS("BianShen_C");
            tianShenParticle = InitPS("JN_tianshenxiafang_zhuantai", new Vector3(0.25f, -0.12f, -0.4f));
            honghuangParticle = InitPS("JN_public_honghuangzhili");
            
            // The lightning effects attach to the hand objects found by name, and those objects
            // are switched on.
            leidianParticle1 = InitPS("JN_leidi_zhuantai", Vector3.zero, transform.FindChildByName("L Hand"));
            transform.FindChildByName("L Hand").gameObject.SetActive(true);
            
            leidianParticle2 = InitPS("JN_leidi_zhuantai", Vector3.zero, transform.FindChildByName("R Hand"));
            transform.FindChildByName("R Hand").gameObject.SetActive(true);
            
            leidianActivateParticle = InitPS("JN_leidi_xuqi");
            leidianAtkParticle = InitPS("JN_leidi_guiji");
            //启动游戏的经典特效
            string effectName = RoleModel.Instance.RoleList[RoleModel.Instance.CurRoleId - 1].StartGameEffectName;
            string parentName = RoleModel.Instance.RoleList[RoleModel.Instance.CurRoleId - 1].StartGameParentName;
            // A parent name of "NULL" in the role data attaches the start effect to the root.
            startGameParticle = InitPS(effectName, Vector3.zero, parentName == "NULL" ? transform : transform.FindChildByName(parentName));
            
        }

        /// <summary>
        /// Spawns a new set of attack effects for roleId; the previous set is not despawned here.
        /// </summary>
        public void SetRoleParticle(int roleId)
        {
            attack1Particle = InitPS(RoleModel.Instance.RoleList[roleId - 1].AttackEffectName + "1");
            attack2Particle = InitPS(RoleModel.Instance.RoleList[roleId - 1].AttackEffectName + "2");
            attack3Particle = InitPS(RoleModel.Instance.RoleList[roleId - 1].AttackEffectName + "3");
        }
        
        /// <summary>
        /// Returns null when the pool has no prefab of that name. A zero position, given or by
        /// default, places the effect at the parent's origin, and the effect starts inactive.
        /// </summary>
        private ParticleSystem InitPS(string prefabName, Vector3 Pos = default(Vector3),Transform parent = null)
        {
            particlePool = PoolManager.Pools["ParticlePool"];
            Transform trans = null;
            if (particlePool.prefabPools.ContainsKey(prefabName))
            {
                trans = particlePool.Spawn(prefabName);
            }
            else
            {
                return null;
            }
            if (parent == null)
            {
                trans.SetParent(transform);    
            }
            else
            {
                trans.SetParent(parent);
            }
            
            if (Pos == default(Vector3))
            {
                trans.localPosition = Vector3.zero;
            }
            else
            {
                trans.localPosition = Pos;
            }
            trans.gameObject.SetActive(false);
            return trans.GetComponent<ParticleSystem>();
        }

        /// <summary>
        /// Effects whose ParticleQualityLevel needs a higher level than the current setting are
        /// neither shown nor hidden. Otherwise the object is switched to isPlay and played only
        /// when turning on.
        /// </summary>
        private void PlayParticle(ParticleSystem ps, bool isPlay = true)
        {
            if (ps == null)
            {
                return;
            }
            ParticleQualityLevel pql = ps.GetComponent<ParticleQualityLevel>();
            if (pql != null && QualitySetting.QualityLevel < pql.QualityLevel)
            {
                return;
            }
            ps.gameObject.SetActive(isPlay);
            if (isPlay)
            {
                ps.Play();
            }
        }

        public void PlayRestorePowerParticle()
        {
            PlayParticle(restorePowerParticle);
            StartCoroutine(HideParticle(restorePowerParticle, 1.5f));
        }

        public void PlaySpeedUpSlideParticle(bool isPlay)
        {
            PlayParticle(speedUpSlideParticle, isPlay);
            // This SetActive applies even when the quality gate makes PlayParticle return early.
            speedUpSlideParticle.gameObject.SetActive(isPlay);
        }

        public void PlayDustParticle()
        {
            // Detaches the dust at the role's position so it stays where the jump or landing
            // happened; it stays unparented, and each call moves it again.
            dustParticle.transform.position = transform.position;
            dustParticle.transform.SetParent(null);
            PlayParticle(dustParticle);
        }

        public void PlayTwiceJumpParticle(bool isPlay)
        {
            // Always plays whatever isPlay holds, and hides the effect after 1 s.
            PlayParticle(twiceJumpParticle);
            StartCoroutine(HideParticle(twiceJumpParticle, 1f));
        }

        public void PlayGetSilverParticle()
        {
            PlayParticle(getSilverParticle);
        }

        public void PlayAttack1Particle()
        {
            if (GameInfo.Instance.isEnlargeSpace) return;
            PlayParticle(attack1Particle);
        }

        public void PlayAttack2Particle()
        {
            if (GameInfo.Instance.isEnlargeSpace) return;
            PlayParticle(attack2Particle);
        }

        public void PlayAttack3Particle()
        {
            if (GameInfo.Instance.isEnlargeSpace) return;
            PlayParticle(attack3Particle);
        }

        public void PlayGetGoldParticle()
        {
            PlayParticle(getGoldParticle);
        }

        public void PlayGetScoreParticle()
        {
            PlayParticle(getScoreParticle);
        }

        public void ShieldParticle(bool isPlay)
        {
            PlayParticle(shieldParticle, isPlay);
        }

        public void FlyParticle (bool isPlay)
        {
            PlayParticle (flyParticle, isPlay);
        }

        private void MagnetParticle(bool isPlay)
        {
            PlayParticle(magnetParticle, isPlay);
        }

        private void RebornParticle(bool isPlay)
        {
            PlayParticle(rebornParticle, isPlay);
        }

        private void DeadParticle(bool isPlay)
        {
            PlayParticle(deadParticle, isPlay);
        }

        /// <summary>
        /// Waits scaled time, then stops the effect and deactivates it.
        /// </summary>
        IEnumerator HideParticle(ParticleSystem par, float time)
        {
            yield return new WaitForSeconds(time);
            par.Stop();
            par.gameObject.SetActive(false);
        }

        public void PlayBiggerParticle (bool isPlay = true)
        {
            PlayParticle (biggerParticle, isPlay);
        }

        public void PlayTianshenParticle (bool isPlay = true)
        {
            PlayParticle (tianShenParticle, isPlay);
        }

        public void PlayHonghuangParticle()
        {
            PlayParticle(honghuangParticle);
        }

        public void PlayLeidianParticle(bool play)
        {
            PlayParticle(leidianActivateParticle, play);
            PlayParticle(leidianParticle1, play);
            PlayParticle(leidianParticle2, play);
        }

        public void PlayStartGameParticle()
        {
            PlayParticle(startGameParticle, true);
        }
        #endregion

        /// <summary>
        /// Only sets the latch Update consumes next frame; taps during pause are dropped.
        /// </summary>
        public void Jump()
        {
            if (GameInfo.Instance.IsPause) return;
            isTouchJump = true;
        }

        /// <summary>
        /// Only sets the attack latch; Update decides whether the attack may start.
        /// </summary>
        public void Attack()
        {
            if (GameInfo.Instance.IsPause) return;
            isTouchAttack = true;
        }

        /// <summary>
        /// Freezes the animator; ResumeGame sets its speed back to 1.
        /// </summary>
        public void PauseGame()
        {
            animatorManager.SetSpeed(0);
        }

        public void ResumeGame()
        {
            animatorManager.SetSpeed(1);
        }
    }
}

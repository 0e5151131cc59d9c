/*
 * Shows character models from the CharactersPool spawn pool under the ModelNode child, on layer
 * 20. SetRoleModel replaces the main model for a 1-based role index, dresses it, plays its enter
 * animation and, in UI scenes, its show sound. A "changeDress" event redresses that model.
 * LoadRoleModel separately replaces a second model, RoleModelTran1, places it as given and can
 * pose it to win or lose. Awake must run before SetRoleModel, since only Awake fetches the pool
 * for that path.
 */
using System;
using CustomET;
using PathologicalGames;
using UnityEngine;

namespace SolbeTro
{
	public class To2DManager : MonoSingletonBase<To2DManager>
	{
        public enum AnimationType
        {
            Null=0,
            Lose=1,
            Win=2,
        }

		public Transform RoleModelTran;
		SpawnPool Pool;
        public bool IsInit = false;
		void Awake()
		{
			Pool = PoolManager.Pools["CharactersPool"];
			Singleton<EventDispatcher>.Instance.AddListener("changeDress", changeDress);
		}
	
		void Start ()
		{
			// When IsInit is set, the current role is shown as soon as the object starts.
			if (IsInit)
			{
				SetRoleModel(Singleton<RoleModel>.Instance.CurRoleId);
			}
			
		}



        public override void Init()
		{
			
		}

		public void SetRoleModel(int index)
		{
			if (RoleModelTran != null)
			{
				Pool.Despawn(RoleModelTran);
			}

			// Role index is 1-based: index 1 reads RoleList[0].
			string path = Singleton<RoleModel>.Instance.RoleList[index - 1].PrefabName;
			RoleModelTran = Pool.Spawn(Singleton<RoleModel>.Instance.RoleList[index - 1].PrefabName);

			// Prefabs whose name contains "zzx" get a zzx_enter_silk child; one already present is
			// reused, so respawned models do not gain duplicates.
			if (path.Contains("zzx"))
			{
				Transform tran = RoleModelTran.FindChild("zzx_enter_silk");
				if (tran == null)
				{
					tran = Pool.Spawn("zzx_enter_silk");
					tran.name = "zzx_enter_silk";
				}
				tran.SetParent(RoleModelTran);
				tran.localPosition = Vector3.zero;
			}
            

			RoleModelTran.SetParent (this.transform.FindChild ("ModelNode"));
			RoleModelTran.localPosition = new Vector3 (0, 0f, 0f);
			RoleModelTran.localRotation = Quaternion.Euler(0, 180, 0);
			GameObjectExtendUtil.SetLayerRecursive(RoleModelTran, 20);
			changeDress(index);
			AnimatorManager anim =  RoleModelTran.GetComponent<AnimatorManager>();
			if(anim)
			{
				anim.Init();
				anim.Enter();
			}

			if (GlobalVarMgr.loadingSceneType == LoadingType.type_UIScene)
			{
				PlayRoleSound(Singleton<RoleModel>.Instance.RoleList[index - 1].SoundShow);
			}
		}

		/// <summary>
		/// roleId arrives as an object from the event and is parsed through its string form; the
		/// dress applies to RoleModelTran whatever role it shows.
		/// </summary>
		void changeDress(object roleId)
		{
			RoleModelTran.GetComponent<RoleDressManager>().InitRoleDress(
                Singleton<DressModel>.Instance.GetWearDress(roleId.ToString().ToInt()));
		}

        /// <summary>
        /// Shared by all instances; remembers the last show sound so the next call can stop it.
        /// </summary>
        private static string soundNameOld;
        public static void PlayRoleSound(string soundName)
        {
            // The previous sound stops even when the new name is empty, so an empty name only
            // silences.
            if (!string.IsNullOrEmpty(soundNameOld))
                AudioManger.Instance.StopSoundByName(soundNameOld);

            if (string.IsNullOrEmpty(soundName))
                return;

            soundNameOld = soundName;
            AudioManger.Instance.PlaySoundByName(soundName);
        }

        public Transform RoleModelTran1;
        void Model(int index,AnimationType type=AnimationType.Null)
        {
            // Fetched here as well, so LoadRoleModel works even if Awake has not run.
            if (Pool == null)
            {
                Pool = PoolManager.Pools["CharactersPool"];
            }

            if (RoleModelTran1 != null)
            {
                Pool.Despawn(RoleModelTran1);
            }

            string path = Singleton<RoleModel>.Instance.RoleList[index - 1].PrefabName;
            RoleModelTran1 = Pool.Spawn(Singleton<RoleModel>.Instance.RoleList[index - 1].PrefabName);

            if (path.Contains("zzx"))
            {
                Transform tran = RoleModelTran1.FindChild("zzx_enter_silk");
                if (tran == null)
                {
                    tran = Pool.Spawn("zzx_enter_silk");
                    tran.name = "zzx_enter_silk";
                }
                tran.SetParent(RoleModelTran1);
                tran.localPosition = Vector3.zero;
            }

            RoleModelTran1.SetParent(this.transform.FindChild("ModelNode"));
            GameObjectExtendUtil.SetLayerRecursive(RoleModelTran1, 20);
            RoleModelTran1.GetComponent<RoleDressManager>().InitRoleDress(Singleton<DressModel>.Instance.GetWearDress(index));
            AnimatorManager anim = RoleModelTran1.GetComponent<AnimatorManager>();
            if (anim)
            {
                anim.Init();
                switch (type)
                {
                    case AnimationType.Null:
                        break;
                    case AnimationType.Lose:
                        anim.Lose();
                        break;
                    case AnimationType.Win:
                        anim.Win();
                        break;
                }
            }
            
        }
		public void LoadRoleModel(int index, Vector3 pos, Vector3 scale, Vector3 rotation,AnimationType type=AnimationType.Null)
		{
            Model(index,type);
            // Model leaves placement to the caller, so position, scale and rotation are applied
            // afterwards.
            RoleModelTran1.localPosition = pos;
			RoleModelTran1.localScale = scale;
			RoleModelTran1.localEulerAngles = rotation;
        }

        void OnDestroy()
        {        
			// Unregisters the handler so the dispatcher no longer calls changeDress on this
			// destroyed object.
			Singleton<EventDispatcher>.Instance.RemoveListener("changeDress", changeDress);
            print("Script was destroyed");
        }
    }
}

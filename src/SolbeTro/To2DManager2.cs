/*
 * Shows one character model at a time from the CharactersPool spawn pool under the ModelNode
 * child, on layer 20. Each entry point replaces the same RoleModelTran and despawns the previous
 * model if one exists. SetRoleModel spawns a model by 1-based role index at a fixed offset (0, 24,
 * 0), scale 250 and a 180-degree turn, then dresses it and plays its enter animation.
 * LoadRoleModel either spawns by index or adopts a transform the caller supplies, then applies the
 * caller's position, scale and rotation and an optional win or lose pose. The pool is looked up on
 * first spawn rather than in Awake.
 */
using System;
using PathologicalGames;
using UnityEngine;

namespace SolbeTro
{
	public class To2DManager2 : MonoSingletonBase<To2DManager2>
	{
        public enum AnimationType
        {
            Null=0,
            Lose=1,
            Win=2,
        }

		public Transform RoleModelTran;
		SpawnPool Pool;

		void Awake()
		{
			
		}
	
		void Start ()
		{
			
		}



        public override void Init()
		{
			
		}

		public void SetRoleModel(int index)
		{
			// Awake does nothing here, so the first spawn fetches the pool.
			if (Pool == null)
			{
				Pool = PoolManager.Pools["CharactersPool"];
			}
			if (RoleModelTran != null)
			{
				Pool.Despawn(RoleModelTran);
			}

			// Index is 1-based, so index 1 reads RoleList[0].
			string path = Singleton<RoleModel>.Instance.RoleList[index - 1].PrefabName;
			RoleModelTran = Pool.Spawn(Singleton<RoleModel>.Instance.RoleList[index - 1].PrefabName);

			// A "zzx" prefab gets a zzx_enter_silk child; one already under the pooled model is
			// reused instead of spawning another.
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
			RoleModelTran.localPosition = new Vector3 (0, 24f, 0f);
			RoleModelTran.localScale = new Vector3 (250, 250, 250);
			RoleModelTran.localRotation = Quaternion.Euler(0, 180, 0);
			GameObjectExtendUtil.SetLayerRecursive(RoleModelTran, 20);
			// The dress is looked up by the same role index.
			RoleModelTran.GetComponent<RoleDressManager>().InitRoleDress(
                Singleton<DressModel>.Instance.GetWearDress(index));
			AnimatorManager anim =  RoleModelTran.GetComponent<AnimatorManager>();
			if(anim)
			{
				anim.Init();
				anim.Enter();
			}
		}

		void Model(int index,AnimationType type=AnimationType.Null)
        {
            if (Pool == null)
            {
                Pool = PoolManager.Pools["CharactersPool"];
            }

            // Despawning first keeps a single model under ModelNode, shared with SetRoleModel.
            if (RoleModelTran != null)
			{
				Pool.Despawn(RoleModelTran);
			}

            string path = Singleton<RoleModel>.Instance.RoleList[index - 1].PrefabName;
            RoleModelTran = Pool.Spawn(Singleton<RoleModel>.Instance.RoleList[index - 1].PrefabName);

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
            
            RoleModelTran.SetParent(this.transform.FindChild("ModelNode"));
            GameObjectExtendUtil.SetLayerRecursive(RoleModelTran, 20);
            RoleModelTran.GetComponent<RoleDressManager>().InitRoleDress(Singleton<DressModel>.Instance.GetWearDress(index));
            AnimatorManager anim = RoleModelTran.GetComponent<AnimatorManager>();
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

        /// <summary>
        /// Adopts an existing transform: it is reparented, layered and posed but not dressed, and
        /// it becomes the model the next call despawns into the pool.
        /// </summary>
        void Model(Transform tran, AnimationType type = AnimationType.Null)
        {
            if (RoleModelTran != null)
            {
                Pool.Despawn(RoleModelTran);
            }

            RoleModelTran = tran;
         
            RoleModelTran.SetParent(this.transform.FindChild("ModelNode"));
            GameObjectExtendUtil.SetLayerRecursive(RoleModelTran, 20);
            AnimatorManager anim = RoleModelTran.GetComponent<AnimatorManager>();
            if (anim)
            {
                anim.Init();
                // Null only initializes the animator; Lose or Win plays that result pose.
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
            // Placement is set after Model, which does not position the model itself.
            RoleModelTran.localPosition = pos;
			RoleModelTran.localScale = scale;
			RoleModelTran.localEulerAngles = rotation;
        }

        public void LoadRoleModel(Transform tran, Vector3 pos, Vector3 scale, Vector3 rotation, AnimationType type = AnimationType.Null)
        {
            // The adopted transform gets the same caller placement as in the index overload.
            Model(tran, type);
            RoleModelTran.localPosition = pos;
            RoleModelTran.localScale = scale;
            RoleModelTran.localEulerAngles = rotation;
        }

        void Update()
        {
        }
    }
}

/*
 * Singleton that holds popup windows by index in Winss. OpenWin shows a window and passes data
 * into its bound Context. CloseWin hides it and runs the one-shot finishCallBack, either at once
 * or after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;
using Devdog.InventorySystem.UI;
using System;
using DG.Tweening;
using Slash.Unity.DataBind.Core.Data;

namespace SolbeTro
{
	/// <summary>
	/// 弹窗窗口管理
	/// </summary>
	public class WinManager : MonoSingletonBase<WinManager>
	{
		public System.Action finishCallBack;

		public List<UIWindow> Winss = new List<UIWindow>();
	
		void Awake()
		{
			Init();
		}

		public override void Init()
		{
		
		}

		// Use this for initialization
		void Start()
		{

		}

		public void OpenWin(int page, System.Object obj = null, System.Action act = null)
		{
			// A window that is already visible is hidden and then shown again. An index outside
			// Winss throws.
			if (Winss[page].isVisible)
			{
				Winss[page].Hide();
			}

			Winss[page].Show();
			ContextHolder contextHolder = Winss[page].GetComponent<ContextHolder>();
			if (contextHolder != null)
			{
                Slash.Unity.DataBind.Core.Data.Context item = contextHolder.Context as Slash.Unity.DataBind.Core.Data.Context;
                if (item != null)
                {
                    // Hands obj and act to the window's context only when the window carries a
                    // ContextHolder whose Context is a Context.
                    item.Update(obj, act);
                }
			}

			
		}


		public void CloseWin(int page, float delayTime = 0)
		{
			if(delayTime > 0){
				Winss[page].Hide(delayTime);

				// Stopping by name first cancels a pending delayed callback, so only the latest
				// delayed close runs finishCallBack.
				base.StopCoroutine("DoFinishCallBack");
				base.StartCoroutine("DoFinishCallBack", delayTime);
			}else{
				Winss[page].Hide();

				DoFinishCallBack();
			}
		}

		private IEnumerator DoFinishCallBack(float delayTime)
		{
			yield return new WaitForSeconds(delayTime);

			DoFinishCallBack();
		}

		private void DoFinishCallBack()
		{
			if (finishCallBack != null)
			{
				finishCallBack();
				// Cleared after the call, so the callback runs at most once. A new callback
				// assigned inside it is wiped by this line.
				finishCallBack = null;
			}
		}

		// Update is called once per frame
		void Update()
		{
		
		}
	}
}

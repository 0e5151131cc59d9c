/*
 * Keeps the name of the UI page to return to across scene loads. OpenBackUI switches UIManager to
 * that page and then resets the target to MainUI.
 */
using UnityEngine;

namespace SolbeTro
{
	public class SceneInMgr : MonoSingletonBase<SceneInMgr>
	{
		/// <summary>
		/// Set when returning to SelectLevelUI; this class never clears it.
		/// </summary>
		public bool IsReturnFromSelectLevel = false;

		public override void Init()
		{
		}

		void Awake()
		{
			Init();
			
			GameObject.DontDestroyOnLoad(this);
		}

		void Start()
		{
			
		}

		string UiName = "MainUI";

		public void SetBackUI(string uiName)
		{
			// An empty name in a UI scene load falls back to MainUI.
			if (GlobalVarMgr.loadingSceneType == LoadingType.type_UIScene && string.IsNullOrEmpty(uiName))
			{
				UiName = "MainUI";
				return;
			}

			UiName = uiName;
		}
		public void OpenBackUI()
		{
			if (UiName == "SelectLevelUI")
			{
				IsReturnFromSelectLevel = true;
			}
			MonoSingletonBase<UIManager>.Instance.SetPage(UiName);
			UiName = "MainUI";
		}
	}
}

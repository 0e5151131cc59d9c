using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;


namespace SolbeTro
{
    public class LoadSceneManager
    {
        /// <summary>
        /// Saves the loading type and the UI to return to in shared state, then switches to the
        /// Loading scene.
        /// </summary>
        public static void LoadScene(LoadingType type, string UIName = "")
        {
            GlobalVarMgr.loadingSceneType = type;
            SceneInMgr.Instance.SetBackUI(UIName);
            SceneManager.LoadScene("Loading");
        }
    }
}

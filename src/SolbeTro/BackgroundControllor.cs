/*
 * Picks one background image per run during Awake, shows only that image, and sets the scene fog
 * and directional light to match. The chosen index decides the look: 0 uses the daytime fog
 * fields, 1 the nightfall fields, and any higher index the night fields.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using CustomET;

namespace SolbeTro
{
    //背景图控制器
    public class BackgroundControllor: MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the last instance that woke.
        /// </summary>
        public static BackgroundControllor Instance;

        public List<Transform> BGImageList;

        //白天雾效
        public FogMode DtFogMode = FogMode.Exponential;
        public Color DaytimeFogColor = new Color(0.6156863f, 0.9372549f, 0.9843137f, 1f);
        public float DtDensity = 0.013f;

        //黄昏雾效
        public FogMode NfFogMode = FogMode.Exponential;
        public Color NightfallFogColor = new Color(0.6156863f, 0.9372549f, 0.9843137f, 1f);
        public float NfDensity = 0.013f;

        //夜晚雾效
        public FogMode NtFogMode = FogMode.Exponential;
        public Color NightFogColor = new Color(0.6156863f, 0.9372549f, 0.9843137f, 1f);
        public float NtDensity = 0.013f;

        private Light runSceneLight;

        void Awake()
        {
            Instance = this;
            // Random pick that stands unless the level table overrides it below; the int Range
            // excludes its upper bound, so any list index can come out.
            var bgIndex = UnityEngine.Random.Range(0, BGImageList.Count);  
            int tmpIndex = 0;
            if (GlobalVarMgr.CurFightType == FightType.common)
            {
                
                // The level table's value is 1-based and 0 keeps the random pick; for example a
                // value of 2 gives index 1, the nightfall look.
                if ((tmpIndex = CustomET.ExtensionTool.ToInt(CsvDataBase<LevelRoadData>.Instance.GetBgType(GlobalVarMgr.CurLevel))) != 0)
                {
               
                    bgIndex = tmpIndex - 1;
                }
            }

            for (int i = 0; i < BGImageList.Count; i++)
            {
                BGImageList[i].gameObject.SetActive(i == bgIndex);
            }
            Color color = Color.white;
            FogMode fogMode = FogMode.Exponential;
            float density = 0f;

            // The light is found by object name; if none is found, only the fog changes.
            GameObject sceneDirLight = GameObject.Find("DirectionalLight");
            if (sceneDirLight != null)
            {
                runSceneLight = sceneDirLight.GetComponent<Light>();
            }

            // Daytime leaves the light's color and intensity as the scene has them.
            if (bgIndex == 0)
            {
                color = DaytimeFogColor;
                fogMode = DtFogMode;
                density = DtDensity;
            }
            else if (bgIndex == 1)
            {
                color = NightfallFogColor;
                fogMode = NfFogMode;
                density = NfDensity;
                if (runSceneLight != null)
                {
                    runSceneLight.color = new Color(1f, 0.9490196f, 0.7490196f, 1f);
                    runSceneLight.intensity = 1f;
                }
            }
            else
            {
                color = NightFogColor;
                fogMode = NtFogMode;
                density = NtDensity;
                if (runSceneLight != null)
                {
                    runSceneLight.color = new Color(0.6509804f, 0.7764706f, 0.92156863f, 1f);
                    runSceneLight.intensity = 0.75f;
                }
            }

            RenderSettings.fogColor = color;
            RenderSettings.fogMode = fogMode;
            RenderSettings.fogDensity = density;
        }

        public void StopMove()
        {

        }

        public void StartMove()
        {

        }
    }
}

/*
 * Exposes itself through the static Instance, which is set in Awake so the last instance to wake
 * wins, and in Awake looks up the child transform named MainCamera through
 * ExtensionTool.FindChildByName.
 */
using UnityEngine;
using CustomET;
using DG.Tweening;

namespace SolbeTro
{
    public class CameraMgr : MonoBehaviour
    {
        public static CameraMgr Instance;
        private Transform MainCamera;

        private DOTweenPath StartGameCameraAniPath;

        private Vector3 MainCameraOriPos;
        private Vector3 MainCameraOriRot;
        // Use this for initialization
        void Awake()
        {
            Instance = this;
            // The lookup is by exact name, so the child below this object has to be called
            // MainCamera.
            MainCamera = ExtensionTool.FindChildByName(this.transform, "MainCamera");
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void PlayStartGameCameraAni()
        {
        }

        public void StopStartGameCameraAni()
        {
        }
    }
}

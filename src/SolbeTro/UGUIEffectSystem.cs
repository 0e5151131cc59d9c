/*
 * Drives an Image with time curves: each Update measures seconds since Play, copies this object's
 * playing flag to every UGUIEffectSystem beneath it, and, while playing, applies the enabled
 * effects in the order scale, rotation, colour, sprite frame. Each effect runs only when its own
 * toggle field is set. The scale and rotation curves are read directly at the elapsed time, so any
 * repeat comes from the curves' own wrap modes. While not playing, or while the sprite is null,
 * the mesh is emptied and nothing is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI;
namespace SolbeTro
{
    [ExecuteInEditMode]
    public class UGUIEffectSystem : Image
    {
        public enum LoopTypeEm
        {
            None=0,
            Restart,
            PingPong
        }
        public bool IsPlaying;
        private float StartPlayTime;//开始时间
        private float curTime;//当前运行时间
        /// <summary>
        /// Filled in Start by GetComponentsInChildren, which also returns this component itself.
        /// </summary>
        private UGUIEffectSystem[] childrenSystem;//子动画
        public bool AutoPlay = true;
        //控制子控制器
        private void SetChildrenSystem()
        {
            if (childrenSystem == null || childrenSystem.Length < 1) return;
            foreach (var o in childrenSystem)
            {
                // Only the flag is copied, so each child keeps its own start time and therefore
                // its own position on its curves.
                o.IsPlaying = IsPlaying;
            }
        }
        #region  伸缩
        //首尾必须是RelaxedTight{0,1,1,1},动画将会持续到最后一帧
        public AnimationCurve ScaleXCurve = AnimationCurve.Linear(0, 1, 1, 1);
        public AnimationCurve ScaleYCurve = AnimationCurve.Linear(0, 1, 1, 1);
        public LoopTypeEm ScaleLoopType = LoopTypeEm.Restart;
        #endregion

        #region 旋转
        public AnimationCurve RotCurve = AnimationCurve.Linear(0, 0, 1, 0);
        public LoopTypeEm RotLoopType = LoopTypeEm.Restart;
        #endregion

        #region  控制颜色的Gradient
        public Gradient ColorGradient;
        public float ColorTweenDuration = 1;
        #endregion

        #region  序列帧动画
        /// <summary>
        /// While the frame effect runs, FrameCurve overwrites this every frame, so a value set here
        /// does not last.
        /// </summary>
        public float FPS = 1;
        public bool Foward = true;
        public AnimationCurve FrameCurve = AnimationCurve.Linear(0, 5, 1, 5);
        public LoopTypeEm FrameLoopType = LoopTypeEm.Restart;

        private int mCurFrame;
        private float mDelta = 0f;
        public Image ImageSource;
        public List< Sprite> SpriteFrames;
        /// <summary>
        /// Seconds the image stays blank after the frame sequence wraps, before ResetBlankTime
        /// shows a frame again.
        /// </summary>
        public float BlankDuration;
        //获取总帧数
        public int FrameCount
        {
            get
            {
                if (SpriteFrames == null || SpriteFrames.Count < 1)
                {
                    return 0;
                }
                return SpriteFrames.Count;
            }
        }
        private void SetSprite(int idx)
        {
            // Missing data or an index past the end only logs the state and leaves the current
            // sprite as it is.
            if (ImageSource == null || SpriteFrames == null || SpriteFrames.Count <= 0 || idx >= SpriteFrames.Count) {
                Debug.Log( (ImageSource ==null)  +" " + (SpriteFrames == null)  +" " +( SpriteFrames == null || SpriteFrames.Count <= 0) + " "+ idx + " " +  (SpriteFrames == null ? 0 : SpriteFrames.Count));
                return;
            }
            ImageSource.sprite = SpriteFrames[idx];
        }
        #endregion

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // Emptying the mesh hides the graphic while paused, and also during the blank gap,
            // when DoFrame clears the sprite.
            if (ImageSource.sprite == null || !IsPlaying)
            {
                vh.Clear();
                return;
            }
            base.OnPopulateMesh(vh);
        }
        //非激活组件计时无效所以在update里控制计时
        protected override void Awake()
        {
            base.Awake();
            // GetComponent<Image> can return this very component, since it derives from Image, so
            // by default the frames are set on itself.
            ImageSource = this.GetComponent<Image>();
        }
        protected override void Start()
        {
            base.Start();
            childrenSystem = transform.GetComponentsInChildren<UGUIEffectSystem>();
            if (AutoPlay)
                Play();
            else
            {
                IsPlaying = false;
            }
        }
        public void Play()
        {
            IsPlaying = true;
            // Recording the start time makes every curve start again from zero; Resume and
            // PlayReverse leave it unchanged.
            StartPlayTime = Time.time;
        }

        public void PlayReverse()
        {
            IsPlaying = true;
        }
        void Update()
        {
            // This is computed even while paused, so after Resume the curves jump ahead by the
            // time spent paused.
            curTime =    Time.time - StartPlayTime;
            SetChildrenSystem();
            if (!IsPlaying) return;
            DoScale();
            DoRot();
            DoColor();
            DoFrame();
        }
        public void Pause()
        {
            IsPlaying = false;
        }
        public void Resume()
        {
            if (IsPlaying == false)
            {
                IsPlaying = true;
            }
        }
        public void Stop()
        {
            mCurFrame = 0;
            SetSprite(mCurFrame);
            IsPlaying = false;
        }
        public void Rewind()
        {
            // Unlike Stop, this also resets the start time through Play, so the curves restart as
            // well as the frames.
            mCurFrame = 0;
            this.SetSprite(mCurFrame);
            Play();
        }
        private void DoScale()
        {
            if (!scaleToggle) return;
            transform.localScale = new Vector3(ScaleXCurve.Evaluate(curTime), ScaleYCurve.Evaluate(curTime), transform.localScale.z);
        }
        private void DoRot()
        {
            if (!rotToggle) return;
            // Only the Z angle is set, so any X or Y rotation on the transform is replaced with
            // zero.
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, RotCurve.Evaluate(curTime)));
        }
        private void DoColor()
        {
            if (!colorToggle) return;
            if (ColorTweenDuration == 0) return;
            // The gradient position loops every ColorTweenDuration seconds: with a duration of 2
            // and curTime 3, 3 × 0.5 × 10000 = 15000, mod 10000 gives 5000, so the gradient is
            // read at 0.5.
            if (ImageSource != null && ColorGradient != null)
            {
                //10000为了消除float的精度问题
                ImageSource.color = ColorGradient.Evaluate((((curTime * (1 / (ColorTweenDuration == 0 ? 1 : ColorTweenDuration)) * 10000) % 10000) / 10000));
            }
        }
        //参考NewUIEffectController组件
        private void DoFrame()
        {
            if (!frameToggle) return;
            // With one frame or none, the sprite is left alone.
            if (FrameCount < 2) return;

            this.mDelta += Time.deltaTime;
            // The curve gives frames per second at this moment; at 5, a step happens once mDelta
            // passes 0.2 seconds.
            FPS = FrameCurve.Evaluate(curTime);
            // During the blank gap the sprite is cleared every frame until ResetBlankTime clears
            // the flag.
            if (lastFrameComplete)
            {
                ImageSource.sprite = null;
                return;
            }
            if (this.mDelta > 1f / this.FPS)
            {
                lastFrameComplete = false;
                this.mDelta = 0f;
                if (this.FrameLoopType == LoopTypeEm.Restart || this.FrameLoopType == LoopTypeEm.None)
                {
                    this.mCurFrame++;
                }
                else if (this.FrameLoopType == LoopTypeEm.PingPong)
                {
                    if (this.Foward)
                    {
                        this.mCurFrame++;
                    }
                    else
                    {
                        this.mCurFrame--;
                    }
                }

                // With PingPong and four frames, playback steps 0, 1, 2, 3, turns back at 2, then
                // goes 1, 0, and on dropping below zero turns forward again at 1.
                if (this.mCurFrame >= this.FrameCount)
                {
                    if (this.FrameLoopType == LoopTypeEm.Restart)
                    {
                        this.mCurFrame = 0;
                    }
                    else if (this.FrameLoopType == LoopTypeEm.PingPong)
                    {
                        this.Foward = !this.Foward;
                        this.mCurFrame = FrameCount - 2;
                    }
                    else if (this.FrameLoopType == LoopTypeEm.None)
                    {
                        this.IsPlaying = false;
                        return;
                    }
                    // Both wrapping modes then start a blank gap; the frame chosen above is set
                    // below and shown again once BlankDuration has passed.
                    lastFrameComplete = true;
                    // Invoke finds the method by its name, so renaming ResetBlankTime would leave
                    // the gap with no end.
                    CancelInvoke("ResetBlankTime");
                    Invoke("ResetBlankTime", BlankDuration);
                }
                else if (this.mCurFrame < 0)
                {
                    if (this.FrameLoopType == LoopTypeEm.PingPong)
                    {
                        this.Foward = !this.Foward;
                        this.mCurFrame = 1;
                    }
                    else if (this.FrameLoopType == LoopTypeEm.None)
                    {
                        this.IsPlaying = false;
                        return;
                    }
                    lastFrameComplete = true;
                    CancelInvoke("ResetBlankTime");
                    Invoke("ResetBlankTime", BlankDuration);
                }
                this.SetSprite(this.mCurFrame);
            }
        }
        private float curDur;
        private bool lastFrameComplete;
        private void ResetBlankTime()
        {
            lastFrameComplete = false;
            // Zeroing mDelta gives the first frame after the gap its full time on screen.
            mDelta = 0;
            SetSprite(mCurFrame);
        }
        #region  全局属性
        public bool scaleToggle;
        public bool rotToggle;
        public bool frameToggle;
        public bool colorToggle;
        #endregion
    }
}

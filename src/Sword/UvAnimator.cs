/*
 * Shows one frame of a tileX by tileY sprite grid at a time by setting the main texture's offset
 * and scale, with the frame number taken from Time.time times fps. Start can hide the object for
 * delayTime seconds, and when isLoop is false, playback stops after playTimes plays.
 */
using UnityEngine;
using System;

namespace Sword
{
    public class UvAnimator : MonoBehaviour
    {
        public bool isLoop = false;
        public float tileX = 24;//列数
        public float tileY = 1;//行数

        public float fps = 10;

        public float delayTime = 0.1f;
        public int playTimes = 1;


        private bool isPlay = true;
        private int _playCount = 0;
        private int _offsetIndex = 0; //offset起始点
        private int _lastIndex = -1;
        private Boolean _isStartOff = true;
        void Start()
        {
            _isStartOff = true;
            if (delayTime >0)
            {
                gameObject.SetActive(false);
                Invoke("DelayFunc",delayTime);
            }
        }

        void Update()
        {
            int index = (int)(Time.time * fps);
            if (isPlay)
            {
                if (_isStartOff)
                {
                    // On the first playing Update, the current time-based index is stored negated,
                    // so the first frame shown is frame 0.
                    _offsetIndex = -index;
                    _isStartOff = false;
                }
                index += _offsetIndex;
                // Wraps the index to the grid. For example, with 24x1 tiles, index 25 becomes
                // frame 1.
                index = index % (int)(tileX * tileY);
                Vector2 size = new Vector2(1.0f / tileX, 1.0f / tileY);
                int u = (int)(index % tileX);
                int v = (int)(index / tileX);
                // Flips the row so that row 0 of the grid gets the highest v offset, tileY-1.
                v = (int)(tileY - v - 1);
                Vector2 offset = new Vector2(u * size.x, v * size.y);
                GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
                GetComponent<Renderer>().material.SetTextureScale("_MainTex", size);
            }

            if (!isLoop)
            {
                // A play is counted once the index reaches the last frame, tileX*tileY-1.
                if (index >= (tileX*tileY)-1 && index != _lastIndex)
                {
                    _playCount++;
                    if (_playCount >= playTimes)
                    {
                        isPlay = false;
                    }
                }
                _lastIndex = index;
            }
            else
            {
                isPlay = true;
            }
        }

        void DelayFunc()
        {
            gameObject.SetActive(true);
        }
    }
}

/*
 * Per-level game UI state: the common mission of the level selected in the SelectLevel context,
 * and a collect list with one counter per gift item of the current part. LoadCommon loads both.
 * SetCollectToQSL adds each collected count to the player's items through ItemUtil.Add.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SolbeTro;
using CustomET;
using UnityEngine.UI;
namespace SolbeTro
{
    public class GameUIInfo
    {
        /// <summary>
        /// These hold their defaults until LoadCommon runs.
        /// </summary>
        public int commonMissionId = -1;
        public string commonMissionName = string.Empty;
        public int commonMissionNeed = 0;
        public int commonMissionCount = 0;
        public bool isFinishMission = false;

        public List<PartGiftContext> listCollect = new List<PartGiftContext>();

        private void LoadCommonMission()
        {
            commonMissionId = ContextMgr.Instance.SelectLevel.CurLevel.TaskType;
            commonMissionName = ContextMgr.Instance.SelectLevel.CurLevel.TaskDesc;
            commonMissionNeed = ContextMgr.Instance.SelectLevel.CurLevel.TaskCount;
        }
        private void LoadCollect()
        {
            listCollect.Clear();
            for (int i = 0, length = ContextMgr.Instance.SelectLevel.CurPart.GiftItems.Count; i < length; i++)
            {
                PartGiftContext itemContext = new PartGiftContext();
                itemContext.Id = ContextMgr.Instance.SelectLevel.CurPart.GiftItems[i].Id;
                // The count restarts at 0 on each load, so SetCollectToQSL grants only what was
                // gathered after that load.
                itemContext.Count = 0;
                itemContext.Need = ContextMgr.Instance.SelectLevel.CurPart.GiftItems[i].Need;
                itemContext.Icon = ContextMgr.Instance.SelectLevel.CurPart.GiftItems[i].Icon;
                itemContext.IconBg = ContextMgr.Instance.SelectLevel.CurPart.GiftItems[i].IconBg;

                listCollect.Add(itemContext);
            }
        }
        public void SetCollectToQSL()
        {
            for (int i = 0, length = listCollect.Count; i < length; ++i)
            {
                // Entries with a count of 0 still call Add, with 0.
                ItemUtil.Add(listCollect[i].Id, listCollect[i].Count);
            }
        }
        public void LoadCommon()
        {
            LoadCommonMission();
            LoadCollect();
        }
    }
}

/*
 * Works out the end-of-run results and hands them out. LoadInfo reads bonus dictionaries from the
 * role, dress, partner and open-prop models and run counters from GameInfo. From these it fills
 * the public score, gold, exp, honor, percentage and ranking fields. LoadInfoForWin,
 * LoadInfoForEndless and LoadInfoForFindGem each call LoadInfo first and then grant gold and
 * report counters to AchievementCheckManager. Win mode also builds the leaderboard through
 * SetListPlayer, which loads bestScore from DBMgr, and saves a new level top score. Endless mode
 * fills listPlusEndless and saves its three stored records.
 */
using System.Collections.Generic;
using CustomET;

namespace SolbeTro
{
    /// <summary>
    /// Values stay on the instance after each LoadInfoFor* call, so the result screen can read them
    /// afterwards.
    /// </summary>
    public class ResultInfo
    {
        //当前关卡或者无尽模式最高分
        public int bestScore = 0;

        //本局得分
        public int score = 0;

        /// <summary>
        /// Total score bonus as a fraction: the four sources' key-1 values divided by 100, so 10 +
        /// 5 + 0 + 5 gives 0.2.
        /// </summary>
        public float scorePercent = 0;

        //跑了多少公里
        public int metre = 0;

        //本局获得的金币
        public int gold = 0;

        /// <summary>
        /// Total gold bonus fraction, built from key 2 of all four sources.
        /// </summary>
        public float goldPercent = 0;

        //经验
        public int exp = 0;

        /// <summary>
        /// Total exp bonus fraction, built from key 3 of all four sources.
        /// </summary>
        public float expPercent = 0;

        //荣誉
        public int honor = 0;

        /// <summary>
        /// Total honor bonus fraction, built from key 4 of all four sources.
        /// </summary>
        public float honorPercent = 0;

        //当前排名
        public int bestRanking = 11;

        //拾取分数加成
        public float plusPickup = 0;

        //击杀分数加成
        public float plusKill = 0;

        //任务分数加成（仅挑战模式）
        public float plusMission = 0;

        //服装分数加成
        public float plusDress = 0;

        //伙伴分数加成
        public float plusPartner = 0;

        //上升的百分比
        public float rankingPercent = 0;

        //记录本场最高完美闪避数
        public int maxPerfect = 0;

        //拾取，击杀，玩法，服装，伙伴分数
        public List<float> listPlusWin = new List<float>();

        //玩家数据
        public List<ResultWinPlayerInfo> listPlayer = new List<ResultWinPlayerInfo>();

        //加成
        public List<List<float>> listPlusEndless = new List<List<float>>();

        /// <summary>
        /// Keys 1 to 4 of each source dictionary are percentages and are divided by 100. Keys 6, 8
        /// and 10 are flat amounts added per counted event. Only the role, dress and partner
        /// sources read those flat keys, and open props add percentages only.
        /// </summary>
        private void LoadInfo()
        {
            var roleAdd = Singleton<RoleModel>.Instance.GetPropertyAdd();
            var dressAdd = Singleton<DressModel>.Instance.GetPropertyAdd();
            var partnerAdd = Singleton<PartnerModel>.Instance.GetPropertyAdd();
            var openAdd = Singleton<OpenPropModel>.Instance.GetPropertyAdd();

            // Dividing by 100f turns a stored 20 into 0.2, so it can be used as a 1 + fraction
            // multiplier.
            var scorePercentAdd1 = getDictionaryNum(roleAdd, 1) / 100f;
            var goldPercentAdd1 = getDictionaryNum(roleAdd, 2) / 100f;
            var expPercentAdd1 = getDictionaryNum(roleAdd, 3) / 100f;
            var honorPercentAdd1 = getDictionaryNum(roleAdd, 4) / 100f;
            var scoreEveryPickupAdd1 = getDictionaryNum(roleAdd, 6);
            var scoreEveryDefeatAdd1 = getDictionaryNum(roleAdd, 8);
            var scoreEveryKillbossAdd1 = getDictionaryNum(roleAdd, 10);

            var scorePercentAdd2 = getDictionaryNum(dressAdd, 1) / 100f;
            var goldPercentAdd2 = getDictionaryNum(dressAdd, 2) / 100f;
            var expPercentAdd2 = getDictionaryNum(dressAdd, 3) / 100f;
            var honorPercentAdd2 = getDictionaryNum(dressAdd, 4) / 100f;
            var scoreEveryPickupAdd2 = getDictionaryNum(dressAdd, 6);
            var scoreEveryDefeatAdd2 = getDictionaryNum(dressAdd, 8);
            var scoreEveryKillbossAdd2 = getDictionaryNum(dressAdd, 10);

            var scorePercentAdd3 = getDictionaryNum(partnerAdd, 1) / 100f;
            var goldPercentAdd3 = getDictionaryNum(partnerAdd, 2) / 100f;
            var expPercentAdd3 = getDictionaryNum(partnerAdd, 3) / 100f;
            var honorPercentAdd3 = getDictionaryNum(partnerAdd, 4) / 100f;
            var scoreEveryPickupAdd3 = getDictionaryNum(partnerAdd, 6);
            var scoreEveryDefeatAdd3 = getDictionaryNum(partnerAdd, 8);
            var scoreEveryKillbossAdd3 = getDictionaryNum(partnerAdd, 10);

            var scorePercentAdd4 = getDictionaryNum(openAdd, 1) / 100f;
            var goldPercentAdd4 = getDictionaryNum(openAdd, 2) / 100f;
            var expPercentAdd4 = getDictionaryNum(openAdd, 3) / 100f;
            var honorPercentAdd4 = getDictionaryNum(openAdd, 4) / 100f;

            var everyDefeatAdd = scoreEveryPickupAdd1 + scoreEveryPickupAdd2;
            var everyKillbossAdd = scoreEveryDefeatAdd1 + scoreEveryDefeatAdd2;
            var everyScoreAdd = scoreEveryKillbossAdd1 + scoreEveryKillbossAdd2;

            // Only the role and dress score percentages go into this multiplier. The partner's
            // percentage is applied separately in plusPartner.
            var scoreAdd = scorePercentAdd1 + scorePercentAdd2;

            plusPickup = MonoSingletonBase<GameInfo>.Instance.AccountCheck.PickupScore;
            plusKill = MonoSingletonBase<GameInfo>.Instance.AccountCheck.KillMonsScore;

            //进度1
            if (GlobalVarMgr.CurFightType == FightType.common &&
                GameUIControl.Instance.info.isFinishMission)
            {
                // Mission score counts only in the common fight type and only when the mission was
                // finished. Every other case sets plusMission to 0.
                plusMission = MonoSingletonBase<ContextMgr>.Instance
                    .SelectLevel.CurLevel.TaskScore;
            }
            else
            {
                plusMission = 0;
            }

            // Example: pickup 1000, kill 500, 10 treads × 5, 2 perfect defeats × 20 and 1 snowman
            // × 30 give 1620. With scoreAdd 0.1 that makes plusDress 162.
            plusDress = (plusPickup + plusKill +
                         MonoSingletonBase<GameInfo>.Instance.MissionCheck.TreadSLMCounts * everyDefeatAdd +
                         MonoSingletonBase<GameInfo>.Instance.MissionCheck.PerfectDefeatCounts * everyKillbossAdd +
                         MonoSingletonBase<GameInfo>.Instance.MissionCheck.BreakSnowmanCounts * everyScoreAdd) *
                        scoreAdd;

            // Built like plusDress, but the per-event amounts and the multiplier come from the
            // partner source only.
            plusPartner = (plusPickup + plusKill +
                           MonoSingletonBase<GameInfo>.Instance.MissionCheck.TreadSLMCounts * scoreEveryPickupAdd3 +
                           MonoSingletonBase<GameInfo>.Instance.MissionCheck.PerfectDefeatCounts *
                           scoreEveryDefeatAdd3 +
                           MonoSingletonBase<GameInfo>.Instance.MissionCheck.BreakSnowmanCounts *
                           scoreEveryKillbossAdd3) * scorePercentAdd3;

            scorePercent = scorePercentAdd1 + scorePercentAdd2 + scorePercentAdd3 + scorePercentAdd4;

            // The total includes plusDress and plusPartner and is then multiplied by 1 +
            // scorePercent. Role, dress and partner percentages therefore act both inside those
            // terms and here. Example: a sum of 2000 with scorePercent 0.25 gives 2500. The cast
            // truncates any fraction.
            score = (int) ((plusPickup + plusKill + plusMission + plusDress + plusPartner) *
                           (1 + scorePercent));

            goldPercent = goldPercentAdd1 + goldPercentAdd2 + goldPercentAdd3 + goldPercentAdd4;

            // Example: 123 coins with goldPercent 0.1 gives 135.3, which truncates to 135.
            gold = (int) (MonoSingletonBase<GameInfo>.Instance.AccountCheck.CurCoin *
                                 (1 + goldPercent));

            metre = (int) MonoSingletonBase<GameInfo>.Instance.Distance;

            expPercent = expPercentAdd1 + expPercentAdd2 + expPercentAdd3 + expPercentAdd4;

            // metre / 10 is integer division, and the +10 base means a zero-distance run still
            // earns exp. Example: 1234 m gives 123 + 10 = 133, and 133 × 1.2 = 159.6 truncates to
            // 159.
            exp = (int) ((metre / 10 + 10) * (1 + expPercent));

            honorPercent = honorPercentAdd1 + honorPercentAdd2 + honorPercentAdd3 + honorPercentAdd4;

            // Honor is based on the final bonus-adjusted score, with integer division by 100.
            // Example: score 2500 gives 25 + 10 = 35, times 1 + honorPercent. A later change to
            // score in LoadInfoForWin does not recompute honor.
            honor = (int) ((score / 100 + 10) * (1 + honorPercent));

            //排名占比
            if (score <= 10000)
            {
                // Any score up to 10000, including 0, gets the flat 0.32.
                rankingPercent = 0.32f;
            }
            else
            {
                // (score - 10001) / 2000 is integer division, so the value rises 0.01 per full
                // 2000 points. Example: 14001 gives 4000 / 2000 = 2, so 0.34. It reaches 0.98 near
                // score 142001, and the clamp holds larger scores there.
                rankingPercent = 0.32f + (score - 10000 - 1) / 2000 / 100f;
                if (rankingPercent > 0.98f)
                {
                    rankingPercent = 0.98f;
                }
            }

            maxPerfect = MonoSingletonBase<GameInfo>.Instance.MissionCheck.MaxPerfectDefeatCounts;

            ResetOpenPropPropertyAdd();
        }

        private void ResetOpenPropPropertyAdd()
        {
        }

        public void LoadInfoForWin()
        {
            LoadInfo();

            // Cleared first so that repeated calls don't pile up entries. The five values are
            // always added in the order pickup, kill, mission, dress, partner.
            listPlusWin.Clear();
            listPlusWin.Add(plusPickup);
            listPlusWin.Add(plusKill);
            listPlusWin.Add(plusMission);
            listPlusWin.Add(plusDress);
            listPlusWin.Add(plusPartner);

            SetListPlayer();

            // Grants the computed gold as item 1.
            ItemUtil.Add(1, gold);

            //确保第一页第一名的数据有效性
            if (GlobalVarMgr.CurLevel == 4 &&
                !GuideControl.Instance.IsGuideOver &&
                Singleton<RoleModel>.Instance.CurRoleId == 5 &&
                Singleton<RoleModel>.Instance.GetCurRoleInfo().Level == 5 &&
                score < listPlayer[0].score)
            {
                // Under this exact level, guide, role and role-level condition, the score is
                // lifted to 100 above the first leaderboard entry. This happens after honor and
                // the leaderboard were computed, so only the saved score and the reported score
                // see the new value.
                score = listPlayer[0].score + 100;
            }

            // bestScore here is the value SetListPlayer just read from storage. The level top
            // score is written, as a string, only when it is strictly beaten.
            if (score > bestScore)
            {
                Singleton<DBMgr>.Instance.SavePublicInfo("LevelTopScore", GlobalVarMgr.CurLevel, score.ToString());
            }

            // Daily-task checks get this run's totals and counters. ChuangGuan is counted once per
            // call.
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.ShouJiJinBi, gold);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.XiaoMeiShiLaiMu,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.TreadSLMCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.XiaoMeiXianRenZhang,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.KillCactusCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.XiaoMeiBingXueXiong,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.KillBossCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.DanJuJiFen, score);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.JueSeJiNeng,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.SkillUseCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.WanMeiJiBai,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.PerfectDefeatCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.ChuangGuan, 1);

            // Achievement checks. Gold and score are each passed to two achievement types.
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.ShouJiJinBi, gold);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.ShouJiJiFen, score);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.XiaoMeiShiLaiMu,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.TreadSLMCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.XiaoMeiXianRenZhang,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.KillCactusCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.WanMeiJiBai,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.PerfectDefeatCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.XiaoMeiBingXueXiong,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.KillBossCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.DanJuJinBi, gold);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.DanJuJiFen, score);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.JueSeJiNeng,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.SkillUseCounts);
        }

        //设置排行榜
        public void SetListPlayer()
        {
            List<ResultWinPlayerInfo> players = Singleton<PanelResultWinModel>.Instance.listInfo;
            // Loads the stored top score for the current level. This run's score is not used for
            // the leaderboard.
            bestScore = (Singleton<DBMgr>.Instance.GetPublicInfoDict("LevelTopScore")[GlobalVarMgr.CurLevel])
                .ToInt();

            //如果最佳分数大于等于最低分则插入进去
            if (bestScore >= players[players.Count - 1].score)
            {
                //构建最佳玩家
                var scoreInfo = new ResultWinPlayerInfo();
                // The row for the local player uses the stored best score, not this run's score.
                scoreInfo.score = bestScore;
                // The name carries rich-text color markup for display.
                scoreInfo.name = "<color=#12FF00>我</color>";
                // Uses the first entry's icon.
                scoreInfo.icon = players[0].icon;
                scoreInfo.isMe = true;

                var playersNew = new List<ResultWinPlayerInfo>();
                bestRanking = players.Count;

                for (var i = 0; i < players.Count; ++i)
                {
                    if (bestScore >= players[i].score && bestRanking == players.Count)
                    {
                        bestRanking = i;

                        //添加最佳玩家
                        playersNew.Add(scoreInfo);
                    }
                    playersNew.Add(players[i]);
                }
                // Drops the last row so the list keeps the same length as players. In the example
                // above this leaves [900, me, 700].
                playersNew.RemoveAt(playersNew.Count - 1);

                // Clear empties the previously assigned list object before the field is pointed at
                // the new list. Any other holder of the old list therefore sees it empty.
                listPlayer.Clear();
                listPlayer = playersNew;
            }
            else
            {
                // Not placed, so bestRanking stays at players.Count and the rows are copied
                // unchanged into a new list.
                bestRanking = players.Count;

                var playersNew = new List<ResultWinPlayerInfo>();

                for (int i = 0, length = players.Count; i < length; ++i)
                {
                    playersNew.Add(players[i]);
                }

                listPlayer.Clear();

                listPlayer = playersNew;
            }
        }

        /// <summary>
        /// Each listPlusEndless entry is a two-item list of [value, bonus fraction], in the order
        /// score, metre, gold, exp, honor. The metre fraction is always 0. Unlike win mode, this
        /// path does not touch bestScore or listPlayer.
        /// </summary>
        public void LoadInfoForEndless()
        {
            LoadInfo();

            var scoreInfo = new List<float>();
            scoreInfo.Add(score);
            scoreInfo.Add(scorePercent);

            var metreInfo = new List<float>();
            metreInfo.Add(metre);
            //跑图进度的加成，目前没有，留空
            metreInfo.Add(0);

            var goldInfo = new List<float>();
            goldInfo.Add(gold);
            goldInfo.Add(goldPercent);

            var expInfo = new List<float>();
            expInfo.Add(exp);
            expInfo.Add(expPercent);

            var honorInfo = new List<float>();
            honorInfo.Add(honor);
            honorInfo.Add(honorPercent);

            // Cleared first so the five rows are replaced, not appended, on repeated calls.
            listPlusEndless.Clear();
            listPlusEndless.Add(scoreInfo);
            listPlusEndless.Add(metreInfo);
            listPlusEndless.Add(goldInfo);
            listPlusEndless.Add(expInfo);
            listPlusEndless.Add(honorInfo);

            //发放最高分
            var highestScore = Singleton<DBMgr>.Instance.GetGameInfo("HighestWuJinScore").ToInt();
            // Each stored record is read back from its string form and replaced only when strictly
            // exceeded.
            if (score > highestScore)
            {
                Singleton<DBMgr>.Instance.SaveGameInfo("HighestWuJinScore", score.ToString());
            }

            //发放最远距离
            var highestDistance = Singleton<DBMgr>.Instance.GetGameInfo("HighestWuJinDistance").ToInt();
            if (metre > highestDistance)
            {
                Singleton<DBMgr>.Instance.SaveGameInfo("HighestWuJinDistance", metre.ToString());
            }

            //发放最大连击
            var highestPerfact = Singleton<DBMgr>.Instance.GetGameInfo("HighestWuJinPerfact").ToInt();
            if (maxPerfect > highestPerfact)
            {
                Singleton<DBMgr>.Instance.SaveGameInfo("HighestWuJinPerfact", maxPerfect.ToString());
            }

            // Gold is granted as item 1 and honor as item 4. Win and find-gem modes grant gold
            // only.
            ItemUtil.Add(1, gold);

            ItemUtil.Add(4, honor);

            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.ShouJiJinBi, gold);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.XiaoMeiShiLaiMu,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.TreadSLMCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.XiaoMeiXianRenZhang,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.KillCactusCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.XiaoMeiBingXueXiong,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.KillBossCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.DanJuJiFen, score);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.JueSeJiNeng,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.SkillUseCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.WanMeiJiBai,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.PerfectDefeatCounts);
            // Endless mode adds a once-per-call WuJinMoShi check to both the daily-task and
            // achievement sets.
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.WuJinMoShi, 1);

            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.ShouJiJinBi, gold);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.ShouJiJiFen, score);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.XiaoMeiShiLaiMu,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.TreadSLMCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.XiaoMeiXianRenZhang,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.KillCactusCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.WanMeiJiBai,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.PerfectDefeatCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.XiaoMeiBingXueXiong,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.KillBossCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.DanJuJinBi, gold);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.DanJuJiFen, score);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.JueSeJiNeng,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.SkillUseCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.WuJinMoShi, 1);
        }

        /// <summary>
        /// Calls LoadInfo, grants gold and runs the shared checks. It stores no records and builds
        /// no leaderboard or bonus lists.
        /// </summary>
        public void LoadInfoForFindGem()
        {
            LoadInfo();
            ItemUtil.Add(1, gold);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.ShouJiJinBi, gold);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.XiaoMeiShiLaiMu,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.TreadSLMCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.XiaoMeiXianRenZhang,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.KillCactusCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.XiaoMeiBingXueXiong,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.KillBossCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.DanJuJiFen, score);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.JueSeJiNeng,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.SkillUseCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(EveryDayTaskType.WanMeiJiBai,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.PerfectDefeatCounts);

            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.ShouJiJinBi, gold);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.ShouJiJiFen, score);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.XiaoMeiShiLaiMu,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.TreadSLMCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.XiaoMeiXianRenZhang,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.KillCactusCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.WanMeiJiBai,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.PerfectDefeatCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.XiaoMeiBingXueXiong,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.KillBossCounts);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.DanJuJinBi, gold);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.DanJuJiFen, score);
            MonoSingletonBase<AchievementCheckManager>.Instance.Check(AchievementType.JueSeJiNeng,
                MonoSingletonBase<GameInfo>.Instance.MissionCheck.SkillUseCounts);
        }

        //注意 获取不到会返回0
        private float getDictionaryNum(Dictionary<int, float> dic, int key)
        {
            // A null dictionary would throw at ContainsKey. A missing key adds nothing to the sums
            // in LoadInfo.
            return dic.ContainsKey(key) ? dic[key] : 0;
        }
    }
}

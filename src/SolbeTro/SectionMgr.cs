/*
 * Creates the track's section lists and switches between them. Init caches item-group layouts,
 * then picks the main list's section ids from test settings or the fight type and builds it. The
 * boss and enlarge lists are built on demand, each with its own ids, start position and collision
 * distance. Each build overwrites the shared sectionIDList, and setting CurSectionList hides all
 * three lists before showing the chosen one.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SolbeTro {
    public class SectionMgr : MonoBehaviour {

        /// <summary>
        /// Set in Awake, so the last SectionMgr to wake is the one other code reaches.
        /// </summary>
        public static SectionMgr Instance = null;

        public bool isTestModel = false;
        public int testLevel = 0;
        public string[] testSectionIDs = null;

        [HideInInspector]
        public SectionList MainSectionList;
        [HideInInspector]
        public SectionList BossSpaceSectionList;
        [HideInInspector]
        public SectionList EnlargeSectionList;
        private SectionList _curSectionList;
        public SectionList CurSectionList {
            get { return _curSectionList; }
            // Needs a non-null value; the other lists stay built but inactive.
            set {
                _curSectionList = value;
                if (MainSectionList != null) MainSectionList.gameObject.SetActive(false);
                if (BossSpaceSectionList != null) BossSpaceSectionList.gameObject.SetActive(false);
                if (EnlargeSectionList != null) EnlargeSectionList.gameObject.SetActive(false);
                value.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Level-road table ids for each mode; find-gem ids are FindGemID plus the stored gem type.
        /// </summary>
        [SerializeField]
        private int OverLessID = 10000;
        [SerializeField]
        private int BossSpaceID = 111;
        [SerializeField]
        private int EnlargeID = 0;
        [SerializeField]
        private int FindGemID = 20000;
        public int FindGemTargetID = 0;
        /// <summary>
        /// SectionList also replaces this when a find-gem run wraps its ids.
        /// </summary>
        public List<string> sectionIDList;

        /// <summary>
        /// The enlarge list starts further back and uses twice the collision distance of the main
        /// and boss lists.
        /// </summary>
        private Vector3 mainStartPos = new Vector3(-5, 0, 0);
        private Vector3 bossStartPos = new Vector3(-5, 0, 0);
        private Vector3 enlargeStartPos = new Vector3(-12, 0, 0);
        private float mainColDis = 6f;
        private float bossColDis = 6f;
        private float enlargeColDis = 12f;

        void Awake() {
            Instance = this;
        }

        public void Init() {
            PreLoadItemDataToCache();
            InitMainSectionList();
        }

        private void InitMainSectionList() {

            // In test mode a nonzero testLevel wins over testSectionIDs; with neither set, the
            // serialized sectionIDList is used as it is.
            if(isTestModel) {
                if(testLevel != 0) {
                    sectionIDList = CsvDataBase<LevelRoadData>.Instance.GetSectionIDList(testLevel, false, false);
                } else if(testSectionIDs != null && testSectionIDs.Length > 0) {
                    sectionIDList = new List<string>();
                    // Appends the first test id again at the end, so x, y becomes x, y, x; with
                    // wrapping from index 1, the run order is then x, y, x, y, x and so on.
                    for(int i = 0; i < testSectionIDs.Length + 1; i++) {
                        sectionIDList.Add(testSectionIDs[(i < testSectionIDs.Length) ? i : 0]);
                    }
                }
            } else if(GlobalVarMgr.CurFightType == FightType.overLess) {
                sectionIDList = CsvDataBase<LevelRoadData>.Instance.GetSectionIDList(OverLessID, false, false);
            } else if(GlobalVarMgr.CurFightType == FightType.common) {
                sectionIDList = CsvDataBase<LevelRoadData>.Instance.GetSectionIDList(GlobalVarMgr.CurLevel, false, false);
            } else if (GlobalVarMgr.CurFightType == FightType.findGem) {
                // E.g. a stored type of 3 gives target 20003 with the default FindGemID.
                FindGemTargetID = FindGemID + CustomET.ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("FindGemType"));
                sectionIDList = CsvDataBase<LevelRoadData>.Instance.GetSectionIDList(FindGemTargetID, true, true);
            }

            Transform MainSectionListParent = new GameObject("MainSection").transform;
            MainSectionList = MainSectionListParent.gameObject.AddComponent<SectionList>();
            SectionInfo mainInfo = new SectionInfo();
            mainInfo.Pos = mainStartPos;
            mainInfo.SectionColDistance = mainColDis;
            MainSectionList.Init(sectionIDList, mainInfo);
            // The list is parented only after Init, when its first section is already built.
            MainSectionListParent.parent = transform;
            CurSectionList = MainSectionList;
        }

        public void InitBossSpaceSectionList() {
            // Replaces the main run's ids in the shared field.
            sectionIDList = CsvDataBase<LevelRoadData>.Instance.GetSectionIDList(BossSpaceID, false, false);

            Transform SectionListParent = new GameObject("BossSpaceSection").transform;
            BossSpaceSectionList = SectionListParent.gameObject.AddComponent<SectionList>();
            SectionInfo info = new SectionInfo();
            info.Pos = bossStartPos;
            info.SectionColDistance = bossColDis;
            BossSpaceSectionList.Init(sectionIDList, info);
            SectionListParent.parent = transform;
            CurSectionList = BossSpaceSectionList;
        }

        public void InitEnlargeSpaceSectionList() {
            sectionIDList = CsvDataBase<LevelRoadData>.Instance.GetSectionIDList(EnlargeID, false, false);

            Transform SectionListParent = new GameObject("EnlargeSpaceSection").transform;
            EnlargeSectionList = SectionListParent.gameObject.AddComponent<SectionList>();
            SectionInfo info = new SectionInfo();
            info.Pos = enlargeStartPos;
            info.SectionColDistance = enlargeColDis;
            EnlargeSectionList.Init(sectionIDList, info);
            SectionListParent.parent = transform;
            CurSectionList = EnlargeSectionList;
        }

        private void PreLoadItemDataToCache() {

            // Scans group ids 1 to 99, skipping empty rows and ids already cached, so a second
            // Init does not add a key twice.
            for(int groupID = 1; groupID < 100; groupID++) {
                if(CsvDataBase<ItemGroupData>.Instance.GetContent(groupID) != string.Empty && !Section.itemCacheTable.ContainsKey(groupID)) {
                    string groupContent = CsvDataBase<ItemGroupData>.Instance.GetContent(groupID);
                    List<RunSceneElementInfo> tmpInfoList = RunScenEelementInfoMgr.ExplainContentStr(groupContent);
                    Section.itemCacheTable.Add(groupID, tmpInfoList);
                }
            }
        }

    }
}

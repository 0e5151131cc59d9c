/*
 * State shared across scenes for one run of the app, with the values of a fresh start.
 */
namespace SolbeTro
{
    public static class GlobalVarMgr
    {
        /// <summary>True until the loading screen has shown the start notice once.</summary>
        public static bool FirstEnter = true;
        /// <summary>Which scene the loading screen loads next.</summary>
        public static LoadingType loadingSceneType = LoadingType.type_UIScene;
        public static FightType CurFightType = FightType.common;
        /// <summary>The level chosen on the level select, the one being played; 1 until one is chosen.</summary>
        public static int CurLevel
        {
            get
            {
                SelectLevelUIContext selectLevel = ContextMgr.Instance.SelectLevel;
                return selectLevel != null && selectLevel.CurLevel != null ? selectLevel.CurLevel.Id : 1;
            }
        }
        public static bool IsWinBack = false;
        public static bool isFirstIntoUI = true;
        /// <summary>The first page shown, empty until one is.</summary>
        public static string isFirstUI = string.Empty;
        public static bool isFirstIntoSelectLevelUIPage = true;
        public static bool isFirstIntoRoleUIPage = true;
        public static int intoRoleUIPageCount = 0;
    }
}

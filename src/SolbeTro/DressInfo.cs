/*
 * Plain data for one dress piece. payPiece and payGold read the next level's costs from
 * LevelUpConfig, and isDress checks the current role's dress list for this Id.
 */
using CustomET;

namespace SolbeTro
{
    public class DressInfo
    {
        public int Id;
        public int level;
        public int pieceCount;
        public int itemId;
        public string name;
        public string icon;
        public string model;
        public int partType;

        public int trait;
        public int type;
        public int propType;
        public float propInit;
        public float propUpgrade;
        public bool canUp;
        public bool isNew;

        public int payPiece
        {
            get
            {
                // Key is trait * 100 + level + 1, e.g. trait 2 at level 4 gives 205; a missing key
                // yields 0.
                var temp = trait * 100 + level + 1;
                return ConfigData.Instance.LevelUpConfig.ContainsKey(temp) ? ConfigData.Instance.LevelUpConfig[temp]["PayPiece"].ToInt() : 0;
            }
        }
        public int payGold
        {
            get
            {
                var temp = trait * 100 + level + 1;
                return ConfigData.Instance.LevelUpConfig.ContainsKey(temp) ? ConfigData.Instance.LevelUpConfig[temp]["PayGold"].ToInt() : 0;
            }
        }

        public bool isDress
        {
            get
            {
                var currentRoleInfo = RoleModel.Instance.GetCurRoleInfo();
                return currentRoleInfo.RoleDress.Contains(this.Id.ToString());
            }
        }
    }
}

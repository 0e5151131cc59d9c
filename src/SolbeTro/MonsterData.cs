/*
 * Holds monster stats loaded from the CSV text asset Data/Monster/MonsterData; they are built on
 * first use of Instance and can be reloaded with RefreshData. Each getter looks up one column for
 * a monster id.
 */
using UnityEngine;
namespace SolbeTro
{
    public class MonsterData : CsvDataBase<MonsterData>
    {
        public MonsterData()
        {
            InitData("Data/Monster/MonsterData");
        }

        public void RefreshData()
        {
            InitData("Data/Monster/MonsterData");
        }

        public string GetMonsterName(int id)
        {
            return GetProperty("Name", id);
        }


        // 获取怪物的战斗的血量
        public int GetHp(int id)
        {
            string property = GetProperty("Hp", id);
            // A missing id or column gives an empty string, which int.Parse rejects with a
            // FormatException; the other numeric getters behave the same way.
            return int.Parse(property);
        }
        // 获取怪物的战斗的伤害值
        public int GetHurt(int id)
        {
            return int.Parse(GetProperty("Hurt", id));
        }

        // 获取怪物的战斗的护住伤害值
        public int GetCutterHurt(int id)
        {
            return int.Parse(GetProperty("CutterHurt", id));
        }

        // 获取怪物的增加的Mp值
        public int GetAddMp(int id)
        {
            return int.Parse(GetProperty("AddMp", id));
        }
    }
}

/*
 * The role's attack range in the enlarge space: keeps the breakable items inside it, and
 * AttackSSItem hits each of them once.
 */
namespace SolbeTro
{
    public class EnlargeSpaceCheck : ItemsInRange<EnlargeSpaceCheck, SpecialSpaceItem>
    {
        public void AttackSSItem()
        {
            foreach (SpecialSpaceItem item in inRange.ToArray())
            {
                item.BeAttack();
            }
        }

        public void RemoveSSItemFromList(SpecialSpaceItem item)
        {
            inRange.Remove(item);
        }
    }
}

/*
 * Editable item categories with explicit values 0 to 6, so their numbers stay fixed if the members
 * are reordered.
 */
using UnityEngine;

namespace SolbeTro
{
    public enum EditItemType
    {
        PickupProps = 0,
        CollectionProps = 1,
        Obstacles = 2,
        Other = 3,
        Gem = 4,
        SpecialSpace = 5,
        Ornament = 6,
    }
}

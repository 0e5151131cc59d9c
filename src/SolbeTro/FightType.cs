/*
 * Fight types numbered from 1, so default(FightType) is 0 and names no member.
 */
namespace SolbeTro
{
    public enum FightType
    {    
        common = 1,
        overLess = 2,
        findGem = 3, 
    }
}

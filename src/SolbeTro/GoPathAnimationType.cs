/*
 * Path animation kinds numbered from 0 in order: Roll, Slide, HangProp, FlyProp.
 */
namespace SolbeTro
{
    public enum GoPathAnimationType
    {
        Roll = 0,
        Slide,
        HangProp,
        FlyProp,
    }
}

/*
 * Declares a delegate type for callbacks that receive a single GameObject.
 */
namespace Sword
{

    public class Delegate
    {
        public delegate void ActGO(UnityEngine.GameObject go);
    }
}

/*
 * Base of the scene singletons: Instance is the component in the scene, or one made on a new
 * object when there is none. Subclasses set themselves up in Init.
 */
using UnityEngine;

namespace SolbeTro
{
    public abstract class MonoSingletonBase<T> : SingletonMono<T> where T : MonoBehaviour
    {
        public virtual void Init()
        {
        }
    }

    public abstract class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return instance;
            }
        }
    }

    public abstract class SingletonMonoBehaviour<T> : SingletonMono<T> where T : MonoBehaviour
    {
    }

    /// <summary>Whether the guide may show: set once the pop-ups queued before it are done.</summary>
    public class CanGuide : SingletonMonoBehaviour<CanGuide>
    {
        public bool canGuide = false;

        public void SetCanGuide()
        {
            canGuide = true;
            ShowSequenceMgr.Instance.Pop();
        }
    }

    /// <summary>Shows queued pop-ups one after another: the next one shows when the current one calls Pop.</summary>
    public class ShowSequenceMgr
    {
        private static ShowSequenceMgr instance;
        public static ShowSequenceMgr Instance
        {
            get { return instance ?? (instance = new ShowSequenceMgr()); }
        }

        private readonly System.Collections.Generic.Queue<System.Action> queue = new System.Collections.Generic.Queue<System.Action>();
        private bool showing;

        public void Push(System.Action show)
        {
            queue.Enqueue(show);
            if (!showing) Pop();
        }

        public void Push(System.Action<object> show, object arg)
        {
            Push(() => show(arg));
        }

        public void Pop()
        {
            showing = queue.Count > 0;
            if (showing) queue.Dequeue()();
        }
    }
}

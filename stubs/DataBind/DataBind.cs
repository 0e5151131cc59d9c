// Stand-in for Data Bind (Slash.Unity.DataBind): contexts whose properties tell listeners of
// changes, collections, the component that holds a context, data providers, bindings by path and
// the single-value setter. A context is shown (OnShow) while its holder's object is enabled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Slash.Unity.DataBind.Core.Data
{
    public interface IDataProvider
    {
        event Action<object> ValueChanged;
        object Value { get; }
    }

    public class Property<T> : IDataProvider
    {
        T value;
        public event Action<object> ValueChanged;
        public Property() { }
        public Property(T value) { this.value = value; }
        object IDataProvider.Value { get { return value; } }
        public T Value
        {
            get { return value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                if (ValueChanged != null) ValueChanged(value);
            }
        }
    }

    public abstract class Collection : IEnumerable
    {
        public event Action<object> ItemAdded, ItemRemoved;
        public event Action ClearedItems;
        public abstract int Count { get; }
        public abstract object GetItem(int index);
        public abstract IEnumerator GetEnumerator();
        protected void OnItemAdded(object o) { if (ItemAdded != null) ItemAdded(o); }
        protected void OnItemRemoved(object o) { if (ItemRemoved != null) ItemRemoved(o); }
        protected void OnCleared() { if (ClearedItems != null) ClearedItems(); }
    }

    public class Collection<T> : Collection, IEnumerable<T>
    {
        readonly List<T> items = new List<T>();
        public override int Count { get { return items.Count; } }
        public T this[int index] { get { return items[index]; } set { items[index] = value; } }
        public override object GetItem(int index) { return items[index]; }
        public void Add(T item) { items.Add(item); OnItemAdded(item); }
        public void AddRange(IEnumerable<T> list) { foreach (var i in list) Add(i); }
        public void Insert(int index, T item) { items.Insert(index, item); OnItemAdded(item); }
        public bool Remove(T item) { bool r = items.Remove(item); if (r) OnItemRemoved(item); return r; }
        public void RemoveAt(int index) { T item = items[index]; items.RemoveAt(index); OnItemRemoved(item); }
        public void Clear() { items.Clear(); OnCleared(); }
        public bool Contains(T item) { return items.Contains(item); }
        public int IndexOf(T item) { return items.IndexOf(item); }
        public void Sort(Comparison<T> c) { items.Sort(c); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator<T> IEnumerable<T>.GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>
    /// A data context: its data lives in Property fields named after the public property
    /// ("Gold" is held by "goldProperty"). A path names members and collection indexes, split by dots.
    /// </summary>
    public abstract class Context
    {
        protected Context() { Init(); }

        public virtual void Init() { }
        public virtual void OnShow() { }
        public virtual void OnHide() { }
        public virtual void Update(object obj) { }
        public virtual void Update(object obj, Action act) { Update(obj); }

        /// <summary>Calls the callback with the new value whenever the data at the path changes.</summary>
        public void RegisterListener(string path, Action<object> callback)
        {
            IDataProvider p = GetDataProvider(this, path);
            if (p == null) throw new ArgumentException("No data property at path '" + path + "' of " + GetType().Name);
            p.ValueChanged += callback;
        }
        public void RemoveListener(string path, Action<object> callback)
        {
            IDataProvider p = GetDataProvider(this, path);
            if (p != null) p.ValueChanged -= callback;
        }

        public object GetValue(string path) { return Resolve(this, path); }

        /// <summary>The data property (field "xProperty") behind the last member of the path.</summary>
        public static IDataProvider GetDataProvider(object root, string path)
        {
            int dot = path.LastIndexOf('.');
            object owner = dot < 0 ? root : Resolve(root, path.Substring(0, dot));
            if (owner == null) return null;
            string member = dot < 0 ? path : path.Substring(dot + 1);
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (string.Equals(f.Name, member + "Property", StringComparison.OrdinalIgnoreCase) && typeof(IDataProvider).IsAssignableFrom(f.FieldType))
                        return (IDataProvider)f.GetValue(owner);
            return null;
        }

        /// <summary>Follows a path of members and indexes from an object.</summary>
        public static object Resolve(object root, string path)
        {
            object cur = root;
            foreach (string part in path.Split('.'))
            {
                if (cur == null) return null;
                int index;
                if (int.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
                {
                    var col = cur as Collection;
                    if (col != null) { cur = index < col.Count ? col.GetItem(index) : null; continue; }
                    var list = cur as IList;
                    if (list != null) { cur = index < list.Count ? list[index] : null; continue; }
                    return null;
                }
                Type t = cur.GetType();
                PropertyInfo p = t.GetProperty(part, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
                if (p != null && p.GetIndexParameters().Length == 0) { cur = p.GetValue(cur); continue; }
                FieldInfo f = t.GetField(part, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
                if (f != null) { cur = f.GetValue(cur); continue; }
                return null;
            }
            var dp = cur as IDataProvider;
            return dp != null ? dp.Value : cur;
        }
    }
}

namespace Slash.Unity.DataBind.Core.Presentation
{
    using Slash.Unity.DataBind.Core.Data;

    /// <summary>Holds the context of a part of the UI; creates it when so configured.</summary>
    public class ContextHolder : MonoBehaviour
    {
        object context;
        /// <summary>Full name of the context type to create when CreateContext is set.</summary>
        public string ContextType;
        public bool CreateContext;
        public event Action<object> ContextChanged;

        public object Context
        {
            get { return context; }
            set
            {
                if (ReferenceEquals(context, value)) return;
                var old = context as Context;
                if (old != null && isActiveAndEnabled) old.OnHide();
                context = value;
                if (ContextChanged != null) ContextChanged(value);
                var now = context as Context;
                if (now != null && isActiveAndEnabled) now.OnShow();
            }
        }

        void Awake()
        {
            if (context == null && CreateContext && !string.IsNullOrEmpty(ContextType))
            {
                Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(ContextType)).FirstOrDefault(x => x != null);
                if (t != null)
                    try { context = Activator.CreateInstance(t); }
                    catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }
        void OnEnable() { var c = context as Context; if (c != null) c.OnShow(); }
        void OnDisable() { var c = context as Context; if (c != null) c.OnHide(); }
    }

    public enum DataBindingType { Context, Provider, Constant, Reference }

    /// <summary>A value read from the nearest context by path, from a provider, or a constant.</summary>
    [Serializable]
    public class DataBinding
    {
        public DataBindingType Type;
        public string Path;
        public string Constant;
        public DataProvider Provider;
        public UnityEngine.Object Reference;
        [NonSerialized] object contextValue;
        [NonSerialized] IDataProvider listened;
        public event Action<object> ValueChanged;

        public object Value
        {
            get
            {
                switch (Type)
                {
                    case DataBindingType.Provider: return Provider != null ? Provider.Value : null;
                    case DataBindingType.Constant: return Constant;
                    case DataBindingType.Reference: return Reference;
                    default: return contextValue;
                }
            }
        }

        public T GetValue<T>()
        {
            object v = Value;
            if (v == null) return default(T);
            if (v is T) return (T)v;
            try { return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture); }
            catch (Exception) { return default(T); }
        }

        internal void Bind(MonoBehaviour owner)
        {
            if (Type == DataBindingType.Provider && Provider != null) { Provider.ValueChanged += OnChanged; return; }
            if (Type != DataBindingType.Context) return;
            ContextHolder holder = owner.GetComponentInParent<ContextHolder>();
            if (holder == null) return;
            Action<object> rebind = null;
            rebind = ctx =>
            {
                if (listened != null) listened.ValueChanged -= OnChanged;
                listened = ctx == null ? null : Data.Context.GetDataProvider(ctx, Path);
                if (listened != null) listened.ValueChanged += OnChanged;
                OnChanged(ctx == null ? null : Data.Context.Resolve(ctx, Path));
            };
            holder.ContextChanged += rebind;
            if (holder.Context != null) rebind(holder.Context);
        }

        void OnChanged(object v)
        {
            if (Type == DataBindingType.Context) contextValue = v;
            if (ValueChanged != null) ValueChanged(Value);
        }
    }

    public abstract class DataProvider : MonoBehaviour
    {
        public event Action<object> ValueChanged;
        public abstract object Value { get; }
        protected abstract void UpdateValue();
        protected void OnValueChanged(object newValue) { if (ValueChanged != null) ValueChanged(newValue); }
        protected void AddBinding(DataBinding binding)
        {
            if (binding == null) return;
            binding.ValueChanged += v => UpdateValue();
            binding.Bind(this);
        }
    }
}

namespace Slash.Unity.DataBind.Foundation.Setters
{
    using Slash.Unity.DataBind.Core.Presentation;

    /// <summary>Sets one value of a target component from a binding.</summary>
    public abstract class ComponentSingleSetter<TBehaviour, TData> : MonoBehaviour where TBehaviour : Component
    {
        public TBehaviour Target;
        public DataBinding Data;

        protected virtual void Awake()
        {
            if (Target == null) Target = GetComponent<TBehaviour>();
            if (Data == null) return;
            Data.ValueChanged += v => OnValueChanged(Data.GetValue<TData>());
            Data.Bind(this);
        }
        protected abstract void OnValueChanged(TData newValue);
        protected virtual void Reset() { Target = GetComponent<TBehaviour>(); }
    }
}

// Stand-in for Zenject: [Inject], IInitializable and the DI container with its binders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    /// <summary>
    /// Only fields and methods may carry [Inject] in this stub, unlike Zenject, which also allows
    /// constructors, properties and parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)]
    public class InjectAttribute : Attribute
    {
        public object Id { get; set; }
    }

    public interface IInitializable
    {
        void Initialize();
    }

    public class Binder
    {
        internal readonly List<Type> Contracts = new List<Type>();
        internal Type Concrete;
        internal object Id, Instance;
        internal bool Single;
        internal object[] Args = { };
        internal Action<object> Made;

        public Binder To<TConcrete>()
        {
            Concrete = typeof(TConcrete);
            return this;
        }

        public Binder WithId(object id)
        {
            Id = id;
            return this;
        }

        public Binder FromInstance(object instance)
        {
            Instance = instance;
            Concrete = null;
            return this;
        }

        public Binder AsSingle()
        {
            Single = true;
            return this;
        }

        public Binder WithArguments(params object[] args)
        {
            Args = args;
            return this;
        }
    }

    public class MemoryPoolBinder
    {
        internal int Size;
        internal GameObject Prefab;
        internal string Group;

        public MemoryPoolBinder WithInitialSize(int size)
        {
            Size = size;
            return this;
        }

        public MemoryPoolBinder FromComponentInNewPrefab(GameObject prefab)
        {
            Prefab = prefab;
            return this;
        }

        public MemoryPoolBinder UnderTransformGroup(string name)
        {
            Group = name;
            return this;
        }
    }

    public class DiContainer
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        readonly List<Binder> _bindings = new List<Binder>();
        readonly Dictionary<Type, object> _singles = new Dictionary<Type, object>();
        readonly Dictionary<string, Transform> _groups = new Dictionary<string, Transform>();
        Transform _hidden;

        public Binder Bind<T>() => Add(typeof(T), typeof(T));

        public Binder BindInterfacesAndSelfTo<T>() => Add(typeof(T), typeof(T).GetInterfaces().Append(typeof(T)).ToArray());

        public MemoryPoolBinder BindMemoryPool<TItem, TPool>() where TItem : Component where TPool : MemoryPoolBase<TItem>
        {
            var p = new MemoryPoolBinder();
            Bind<TPool>().AsSingle().Made = pool => ((TPool)pool).Fill(() => NewItem<TItem>(p.Prefab), Group(p.Group), p.Size);
            return p;
        }


        public object Resolve(Type type, object id = null)
        {
            // With several matching bindings this stub takes the first, and a miss throws
            // InvalidOperationException. Zenject throws a ZenjectException in both cases.
            var b = _bindings.FirstOrDefault(x => x.Contracts.Contains(type) && Equals(x.Id, id));
            if (b == null)
                throw new InvalidOperationException($"Unable to resolve type '{type}' with id '{id}'");
            return Get(b);
        }

        public void Inject(object obj) => Inject(obj, new object[0]);

        internal void Initialize()
        {
            foreach (IInitializable o in Each(typeof(IInitializable), true))
                o.Initialize();
        }

        internal void Dispose()
        {
            foreach (IDisposable o in Each(typeof(IDisposable), false).AsEnumerable().Reverse())
                o.Dispose();
        }

        List<object> Each(Type contract, bool make) => _bindings
            .Where(b => b.Contracts.Contains(contract) && (make || b.Single && _singles.ContainsKey(b.Concrete)))
            .Select(Get).Distinct().ToList();

        Binder Add(Type concrete, params Type[] contracts)
        {
            var b = new Binder { Concrete = concrete };
            b.Contracts.AddRange(contracts);
            _bindings.Add(b);
            return b;
        }

        object Get(Binder b)
        {
            if (b.Concrete == null)
                return b.Instance;
            if (b.Single && _singles.TryGetValue(b.Concrete, out var made))
                return made;
            var ctor = b.Concrete.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var obj = ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, Values(ctor, b.Args), null);
            if (b.Single)
                _singles[b.Concrete] = obj;
            Inject(obj, b.Args);
            b.Made?.Invoke(obj);
            return obj;
        }

        void Inject(object obj, object[] args)
        {
            var types = new List<Type>();
            for (var t = obj.GetType(); t != null; t = t.BaseType)
                types.Insert(0, t);
            foreach (var t in types)
                foreach (var f in t.GetFields(Declared))
                    if (f.GetCustomAttribute<InjectAttribute>() is InjectAttribute a)
                        f.SetValue(obj, Value(f.FieldType, a.Id, args));
            foreach (var t in types)
                foreach (var m in t.GetMethods(Declared))
                    if (m.IsDefined(typeof(InjectAttribute)))
                        m.Invoke(obj, BindingFlags.DoNotWrapExceptions, null, Values(m, args), null);
        }

        object[] Values(MethodBase m, object[] args) => m.GetParameters().Select(p => Value(p.ParameterType, null, args)).ToArray();

        object Value(Type type, object id, object[] args) => args.FirstOrDefault(type.IsInstanceOfType) ?? Resolve(type, id);

        Transform Group(string name) => _groups.TryGetValue(name, out var g) ? g : _groups[name] = new GameObject(name).transform;

        T NewItem<T>(GameObject prefab) where T : Component
        {
            if (_hidden == null)
            {
                _hidden = new GameObject("ZenjectHidden").transform;
                _hidden.gameObject.SetActive(false);
            }
            var clone = Object.Instantiate(prefab, _hidden);
            foreach (var mb in clone.GetComponentsInChildren<MonoBehaviour>(true))
                Inject(mb);
            return clone.GetComponent<T>();
        }
    }
}

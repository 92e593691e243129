// Stand-in for Zenject's DiContainer: bindings, resolving (with fallback to a parent container), [Inject] member injection, Instantiate* and prefab instantiation with injection; only the members the game and host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    public class DiContainer
    {
        private readonly List<BindStatement> _bindings = new List<BindStatement>();
        private readonly Dictionary<(Type, GameObject), object> _singles = new Dictionary<(Type, GameObject), object>();

        public DiContainer ParentContainer { get; private set; }

        // Where objects this container creates without a given parent go (the project context keeps them across scenes).
        public Transform DefaultParent { get; set; }

        public DiContainer(DiContainer parentContainer = null)
        {
            ParentContainer = parentContainer;
            Bind<DiContainer>().FromInstance(this);
        }

        public DiContainer CreateSubContainer()
        {
            return new DiContainer(this);
        }

        // ---- binding ----

        public BindStatement Bind<TContract>()
        {
            return Bind(typeof(TContract));
        }

        public BindStatement Bind(params Type[] contractTypes)
        {
            var binding = new BindStatement(contractTypes);
            _bindings.Add(binding);
            return binding;
        }

        public BindStatement BindInterfacesAndSelfTo<T>()
        {
            return Bind(typeof(T).GetInterfaces().Append(typeof(T)).ToArray()).To<T>();
        }

        // ---- resolving ----

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type type)
        {
            if (!TryResolve(type, null, out object value))
                throw new ZenjectException("Unable to resolve '" + type.FullName + "'");
            return value;
        }

        public bool TryResolve(Type type, object id, out object value)
        {
            var matches = _bindings.Where(b => b.Contracts.Contains(type) && Equals(b.Id, id)).ToList();
            if (matches.Count > 1)
                throw new ZenjectException("Found multiple bindings for '" + Describe(type, id) + "'");
            if (matches.Count == 1)
            {
                value = GetInstance(matches[0]);
                return true;
            }
            if (ParentContainer != null)
                return ParentContainer.TryResolve(type, id, out value);
            value = null;
            return false;
        }

        // The instances of every binding of this container (not the parents) that has the contract, in binding order.
        public List<T> ResolveAllOwn<T>()
        {
            var result = new List<T>();
            foreach (var binding in _bindings.Where(b => b.Contracts.Contains(typeof(T))).ToList())
            {
                var instance = (T)GetInstance(binding);
                if (!result.Contains(instance))
                    result.Add(instance);
            }
            return result;
        }

        public void ResolveNonLazy()
        {
            foreach (var binding in _bindings.Where(b => b.IsNonLazy).ToList())
                GetInstance(binding);
        }

        private object GetInstance(BindStatement b)
        {
            if (b.From == BindStatement.Source.Instance)
                return b.Instance;
            if (b.Concrete == null)
                throw new ZenjectException("Binding of '" + b.Contracts[0].FullName + "' has no concrete type");
            var key = (b.Concrete, b.Prefab);
            if (b.IsSingle && _singles.TryGetValue(key, out object single))
                return single;

            // AsSingle: one instance per concrete type (and prefab) in this container, remembered before
            // member injection so field-injected cycles between singletons resolve
            Action<object> remember = value =>
            {
                if (b.IsSingle)
                    _singles[key] = value;
            };

            if (b.From == BindStatement.Source.NewGameObject)
            {
                var go = new GameObject(b.Concrete.Name);
                go.SetActive(false);
                if (DefaultParent != null)
                    go.transform.SetParent(DefaultParent, false);
                var component = go.AddComponent(b.Concrete);
                remember(component);
                Inject(component, null);
                go.SetActive(true);
                return component;
            }
            if (b.From == BindStatement.Source.Prefab)
            {
                var copy = CopyPrefab(b.Prefab, DefaultParent, out bool wasActive);
                var component = copy.GetComponentInChildren(b.Concrete, true);
                if (component == null)
                    throw new ZenjectException("Prefab '" + b.Prefab.name + "' has no component '" + b.Concrete.FullName + "'");
                remember(component);
                InjectTree(copy, null, null);
                if (wasActive)
                    copy.SetActive(true);
                return component;
            }
            return Construct(b.Concrete, null, remember);
        }

        // ---- plain objects ----

        public T Instantiate<T>(IEnumerable<object> extraArgs = null)
        {
            return (T)Construct(typeof(T), ToPairs(extraArgs), null);
        }

        public T InstantiateExplicit<T>(List<TypeValuePair> extraArgs)
        {
            return (T)Construct(typeof(T), new List<TypeValuePair>(extraArgs), null);
        }

        private object Construct(Type type, List<TypeValuePair> args, Action<object> beforeInject)
        {
            if (type.IsAbstract || type.IsInterface)
                throw new ZenjectException("Cannot instantiate abstract type '" + type.FullName + "'");
            if (typeof(Component).IsAssignableFrom(type))
                throw new ZenjectException("Cannot instantiate component '" + type.FullName + "' with new");
            var ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var ctor = ctors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute), false))
                       ?? (ctors.Any(c => c.IsPublic) ? ctors.Where(c => c.IsPublic) : ctors)
                          .OrderByDescending(c => c.GetParameters().Length).First();
            object instance = ctor.Invoke(ParameterValues(ctor, args, type));
            beforeInject?.Invoke(instance);
            // Extra arguments still unused after the constructor and the members are filled are
            // dropped without error, here and in the prefab paths; Zenject throws when extra
            // arguments go unused.
            Inject(instance, args);
            return instance;
        }

        // ---- injection ----

        public void Inject(object injectable)
        {
            Inject(injectable, null);
        }

        public void InjectGameObject(GameObject gameObject)
        {
            InjectTree(gameObject, null, null);
        }

        private void Inject(object injectable, List<TypeValuePair> args)
        {
            var owner = injectable.GetType();
            var info = InjectInfo.Get(owner);
            foreach (var (field, attr) in info.Fields)
            {
                if (TryGetDependency(field.FieldType, attr, args, owner, out object value))
                    field.SetValue(injectable, value);
            }
            foreach (var (property, attr) in info.Properties)
            {
                if (TryGetDependency(property.PropertyType, attr, args, owner, out object value))
                    property.SetValue(injectable, value);
            }
            foreach (var method in info.Methods)
                method.Invoke(injectable, ParameterValues(method, args, owner));
        }

        private object[] ParameterValues(MethodBase method, List<TypeValuePair> args, Type owner)
        {
            var parameters = method.GetParameters();
            var values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                var type = parameters[i].ParameterType;
                var attr = parameters[i].GetCustomAttribute<InjectAttribute>() ?? new InjectAttribute();
                // A parameter with a C# default value is not treated as optional here and never
                // receives that default: left unresolved it throws, and only an [InjectOptional]
                // parameter falls back to its type's default. Zenject treats a defaulted parameter
                // as optional and passes its declared default.
                if (!TryGetDependency(type, attr, args, owner, out values[i]))
                    values[i] = type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            return values;
        }

        // Extra arguments first (each used once, the first whose type fits), then the bindings; false only for a missing optional one.
        private bool TryGetDependency(Type type, InjectAttribute attr, List<TypeValuePair> args, Type owner, out object value)
        {
            if (args != null)
            {
                int index = args.FindIndex(a => type.IsAssignableFrom(a.Type));
                if (index >= 0)
                {
                    value = args[index].Value;
                    args.RemoveAt(index);
                    return true;
                }
            }
            if (TryResolve(type, attr.Id, out value))
                return true;
            if (attr.Optional)
                return false;
            throw new ZenjectException("Unable to resolve '" + Describe(type, attr.Id) + "' while building object with type '" + owner.FullName + "'");
        }

        // ---- prefabs ----

        public GameObject InstantiatePrefab(GameObject prefab)
        {
            return InstantiatePrefab(prefab, DefaultParent);
        }

        public GameObject InstantiatePrefab(GameObject prefab, Transform parentTransform)
        {
            // A null prefab gives null here, whereas Zenject fails with an exception for a null
            // prefab.
            if (prefab == null)
                return null;
            var copy = CopyPrefab(prefab, parentTransform, out bool wasActive);
            InjectTree(copy, null, null);
            if (wasActive)
                copy.SetActive(true);
            return copy;
        }

        public T InstantiatePrefabForComponent<T>(GameObject prefab)
        {
            return InstantiatePrefabForComponent<T>(prefab, DefaultParent, null);
        }

        public T InstantiatePrefabForComponent<T>(GameObject prefab, IEnumerable<object> extraArgs)
        {
            return InstantiatePrefabForComponent<T>(prefab, DefaultParent, extraArgs);
        }

        public T InstantiatePrefabForComponent<T>(GameObject prefab, Transform parentTransform)
        {
            return InstantiatePrefabForComponent<T>(prefab, parentTransform, null);
        }

        public T InstantiatePrefabForComponent<T>(GameObject prefab, Transform parentTransform, IEnumerable<object> extraArgs)
        {
            if (prefab == null)
                throw new ZenjectException("Null prefab given for component '" + typeof(T).FullName + "'");
            var copy = CopyPrefab(prefab, parentTransform, out bool wasActive);
            var component = copy.GetComponentInChildren(typeof(T), true);
            if (component == null)
                throw new ZenjectException("Prefab '" + prefab.name + "' has no component '" + typeof(T).FullName + "'");
            InjectTree(copy, component, ToPairs(extraArgs));
            if (wasActive)
                copy.SetActive(true);
            return (T)(object)component;
        }

        public T InstantiatePrefabResourceForComponent<T>(string resourcePath)
        {
            return InstantiatePrefabResourceForComponent<T>(resourcePath, DefaultParent, null);
        }

        public T InstantiatePrefabResourceForComponent<T>(string resourcePath, Transform parentTransform)
        {
            return InstantiatePrefabResourceForComponent<T>(resourcePath, parentTransform, null);
        }

        public T InstantiatePrefabResourceForComponent<T>(string resourcePath, Transform parentTransform, IEnumerable<object> extraArgs)
        {
            var prefab = Resources.Load<GameObject>(resourcePath);
            if (prefab == null)
                throw new ZenjectException("Could not find prefab at resource path '" + resourcePath + "'");
            return InstantiatePrefabForComponent<T>(prefab, parentTransform, extraArgs);
        }

        // The copy is made while the prefab is inactive, so no Awake runs before injection.
        private static GameObject CopyPrefab(GameObject prefab, Transform parent, out bool wasActive)
        {
            wasActive = prefab.activeSelf;
            if (wasActive)
                prefab.SetActive(false);
            var copy = parent != null ? Object.Instantiate(prefab, parent) : Object.Instantiate(prefab);
            if (wasActive)
                prefab.SetActive(true);
            return copy;
        }

        // Injects every MonoBehaviour of the tree (inactive ones too), children before their parent as Zenject
        // does; the target one also gets the extra arguments.
        private void InjectTree(GameObject root, Component target, List<TypeValuePair> args)
        {
            foreach (Transform child in root.transform)
                InjectTree(child.gameObject, target, args);
            foreach (var behaviour in root.GetComponents<MonoBehaviour>())
                Inject(behaviour, behaviour == target ? args : null);
        }

        // ---- helpers ----

        private static List<TypeValuePair> ToPairs(IEnumerable<object> extraArgs)
        {
            if (extraArgs == null)
                return null;
            // A null extra argument is typed as object, so it can only fill a member of type
            // object; Zenject rejects null values in an extra-argument list.
            return extraArgs.Select(a => new TypeValuePair(a == null ? typeof(object) : a.GetType(), a)).ToList();
        }

        private static string Describe(Type type, object id)
        {
            return id == null ? type.FullName : type.FullName + "' with id '" + id;
        }
    }

    // Which members of a type get injected: [Inject]/[InjectOptional] fields, properties and methods, base types first.
    internal class InjectInfo
    {
        private static readonly Dictionary<Type, InjectInfo> Cache = new Dictionary<Type, InjectInfo>();

        public readonly List<(FieldInfo, InjectAttribute)> Fields = new List<(FieldInfo, InjectAttribute)>();
        public readonly List<(PropertyInfo, InjectAttribute)> Properties = new List<(PropertyInfo, InjectAttribute)>();
        public readonly List<MethodInfo> Methods = new List<MethodInfo>();

        public static InjectInfo Get(Type type)
        {
            if (!Cache.TryGetValue(type, out InjectInfo info))
            {
                info = new InjectInfo(type);
                Cache[type] = info;
            }
            return info;
        }

        private InjectInfo(Type type)
        {
            var hierarchy = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                hierarchy.Insert(0, t);
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var seenMethods = new HashSet<MethodInfo>();
            foreach (var t in hierarchy)
            {
                foreach (var field in t.GetFields(flags))
                {
                    var attr = field.GetCustomAttribute<InjectAttribute>();
                    if (attr != null)
                        Fields.Add((field, attr));
                }
                foreach (var property in t.GetProperties(flags))
                {
                    var attr = property.GetCustomAttribute<InjectAttribute>();
                    if (attr != null)
                        Properties.Add((property, attr));
                }
                foreach (var method in t.GetMethods(flags))
                {
                    // an overridden [Inject] method is called once (the call dispatches to the override)
                    if (method.IsDefined(typeof(InjectAttribute), false) && seenMethods.Add(method.GetBaseDefinition()))
                        Methods.Add(method);
                }
            }
        }
    }
}

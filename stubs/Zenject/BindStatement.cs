// Stand-in for Zenject's fluent binder (Bind<T>().WithId().To<T>().From...().AsSingle().NonLazy()); one class holds what a binding says.
using System;
using UnityEngine;

namespace Zenject
{
    public class BindStatement
    {
        internal enum Source { Construct, Instance, NewGameObject, Prefab }
        
        internal readonly Type[] Contracts;
        internal object Id;
        internal Type Concrete;
        internal Source From = Source.Construct;
        internal object Instance;
        internal GameObject Prefab;
        internal bool IsSingle;
        internal bool IsNonLazy;

        internal BindStatement(Type[] contracts)
        {
            Contracts = contracts;
            // With several contracts and no To call, Concrete stays null, so such a binding
            // resolves only through FromInstance and GetInstance throws otherwise; Zenject would
            // bind each contract to itself.
            if (contracts.Length == 1)
                Concrete = contracts[0];
        }

        public BindStatement WithId(object id)
        {
            Id = id;
            return this;
        }

        public BindStatement To<TConcrete>()
        {
            return To(typeof(TConcrete));
        }

        public BindStatement To(Type concreteType)
        {
            Concrete = concreteType;
            return this;
        }

        public BindStatement FromInstance(object instance)
        {
            From = Source.Instance;
            Instance = instance;
            return this;
        }

        public BindStatement FromNewComponentOnNewGameObject()
        {
            From = Source.NewGameObject;
            return this;
        }

        public BindStatement FromComponentInNewPrefab(GameObject prefab)
        {
            From = Source.Prefab;
            Prefab = prefab;
            return this;
        }

        public BindStatement AsSingle()
        {
            IsSingle = true;
            return this;
        }

        public void NonLazy()
        {
            IsNonLazy = true;
        }
    }
}

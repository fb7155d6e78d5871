// Stand-in for Unity 2's names (Microsoft.Practices.Unity, not served by any registry): only the members
// FICModule and its shell use, each handed on to the served Unity 5.11.10 container (namespace Unity).
using System;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer : IDisposable
    {
        IUnityContainer RegisterType<TFrom, TTo>(LifetimeManager lifetimeManager) where TTo : TFrom;

        IUnityContainer RegisterType<TFrom, TTo>(string name) where TTo : TFrom;

        /// <summary>Registers a single shared instance (container-controlled lifetime, as in Unity 2).</summary>
        IUnityContainer RegisterInstance<T>(T instance);

        T Resolve<T>();

        object Resolve(Type type, string name);

        bool IsRegistered(Type type, string name);
    }

    /// <summary>Unity 2's container, wrapping a Unity 5 container; it registers itself as IUnityContainer.</summary>
    public class UnityContainer : IUnityContainer
    {
        private readonly global::Unity.IUnityContainer inner = new global::Unity.UnityContainer();

        public UnityContainer()
        {
            inner.RegisterInstance(typeof(IUnityContainer), null, this, new global::Unity.Lifetime.ExternallyControlledLifetimeManager());
        }

        public IUnityContainer RegisterType<TFrom, TTo>(LifetimeManager lifetimeManager) where TTo : TFrom
        {
            if (lifetimeManager == null)
                throw new ArgumentNullException("lifetimeManager");
            inner.RegisterType(typeof(TFrom), typeof(TTo), null, lifetimeManager.Inner);
            return this;
        }

        public IUnityContainer RegisterType<TFrom, TTo>(string name) where TTo : TFrom
        {
            inner.RegisterType(typeof(TFrom), typeof(TTo), name, null);
            return this;
        }

        public IUnityContainer RegisterInstance<T>(T instance)
        {
            inner.RegisterInstance(typeof(T), null, instance, new global::Unity.Lifetime.ContainerControlledLifetimeManager());
            return this;
        }

        public T Resolve<T>()
        {
            return (T)inner.Resolve(typeof(T), null);
        }

        public object Resolve(Type type, string name)
        {
            return inner.Resolve(type, name);
        }

        public bool IsRegistered(Type type, string name)
        {
            return inner.IsRegistered(type, name);
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }

    /// <summary>Unity 2's lifetime manager, carrying the Unity 5 lifetime manager it stands for.</summary>
    public abstract class LifetimeManager
    {
        protected LifetimeManager(global::Unity.Lifetime.ITypeLifetimeManager inner)
        {
            Inner = inner;
        }

        internal global::Unity.Lifetime.ITypeLifetimeManager Inner { get; private set; }
    }

    /// <summary>One instance per container (a singleton).</summary>
    public class ContainerControlledLifetimeManager : LifetimeManager
    {
        public ContainerControlledLifetimeManager()
            : base(new global::Unity.Lifetime.ContainerControlledLifetimeManager())
        {
        }
    }
}

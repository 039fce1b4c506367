// Stands in for StrangeIoC's injector extension (strange.extensions.injector, strange.framework.api, the [Inject]/[PostConstruct]/[Construct] attributes).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class InjectAttribute : Attribute
{
    public InjectAttribute()
    {
    }

    public InjectAttribute(object name)
    {
        this.name = name;
    }

    public object name { get; set; }
}

[AttributeUsage(AttributeTargets.Method)]
public class PostConstructAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Constructor)]
public class ConstructAttribute : Attribute
{
}

namespace strange.framework.api
{
    public interface IInstanceProvider
    {
        T GetInstance<T>();
        object GetInstance(Type key);
    }
}

namespace strange.extensions.injector.api
{
    using strange.framework.api;

    public class InjectionException : Exception
    {
        public InjectionException(string message) : base(message)
        {
        }
    }

    public interface IInjector
    {
        object Inject(object target);
        void Uninject(object target);
    }

    public interface IInjectionBinding
    {
        IInjectionBinding Bind<T>();
        IInjectionBinding To<T>();
        IInjectionBinding To(object o);
        IInjectionBinding ToValue(object o);
        IInjectionBinding ToSingleton();
        IInjectionBinding ToName(object name);
        IInjectionBinding ToInject(bool value);
    }

    public interface IInjectionBinder : IInstanceProvider
    {
        IInjector injector { get; }
        IInjectionBinding Bind<T>();
        IInjectionBinding Bind(Type key);
        IInjectionBinding GetBinding(Type key, object name = null);
        void Unbind(IInjectionBinding binding);
    }
}

namespace strange.extensions.injector.impl
{
    public class InjectionBinding : IInjectionBinding
    {
        private readonly InjectionBinder binder;
        internal readonly List<Type> keys = new List<Type>();
        internal Type concrete;
        internal object value;
        internal bool isValue;
        internal bool isSingleton;
        internal bool toInject = true;
        internal bool injected;

        public InjectionBinding(InjectionBinder binder)
        {
            this.binder = binder;
        }

        public object name { get; private set; }

        public IInjectionBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public IInjectionBinding Bind(Type key)
        {
            keys.Add(key);
            binder.Add(key, this);
            return this;
        }

        public IInjectionBinding To<T>()
        {
            return To(typeof(T));
        }

        public IInjectionBinding To(object o)
        {
            if (!(o is Type))
            {
                return ToValue(o);
            }
            concrete = (Type)o;
            isValue = false;
            return this;
        }

        public IInjectionBinding ToValue(object o)
        {
            value = o;
            isValue = true;
            injected = false;
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            isSingleton = true;
            return this;
        }

        public IInjectionBinding ToName(object name)
        {
            this.name = name;
            return this;
        }

        public IInjectionBinding ToInject(bool value)
        {
            toInject = value;
            return this;
        }
    }

    public class InjectionBinder : IInjectionBinder, IInjector
    {
        private class Member
        {
            public string member;
            public Type type;
            public object name;
            public Action<object, object> set;
        }

        private class TypeInfo
        {
            public List<Member> members = new List<Member>();
            public List<MethodInfo> postConstructs = new List<MethodInfo>();
        }

        private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly Dictionary<Type, List<InjectionBinding>> bindings = new Dictionary<Type, List<InjectionBinding>>();
        private readonly Dictionary<Type, TypeInfo> infos = new Dictionary<Type, TypeInfo>();
        private int depth;

        public IInjector injector
        {
            get { return this; }
        }

        internal void Add(Type key, InjectionBinding binding)
        {
            List<InjectionBinding> list;
            if (!bindings.TryGetValue(key, out list))
            {
                bindings[key] = list = new List<InjectionBinding>();
            }
            list.Add(binding);
        }

        public IInjectionBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public IInjectionBinding Bind(Type key)
        {
            return new InjectionBinding(this).Bind(key);
        }

        public IInjectionBinding GetBinding(Type key, object name = null)
        {
            List<InjectionBinding> list;
            return bindings.TryGetValue(key, out list) ? list.LastOrDefault(b => Equals(b.name, name)) : null;
        }

        public void Unbind(IInjectionBinding binding)
        {
            var b = (InjectionBinding)binding;
            foreach (var key in b.keys)
            {
                bindings[key].Remove(b);
            }
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T), null);
        }

        public object GetInstance(Type key)
        {
            return GetInstance(key, null);
        }

        public object GetInstance(Type key, object name)
        {
            var binding = (InjectionBinding)GetBinding(key, name);
            if (binding == null)
            {
                throw new InjectionException("InjectionBinder has no binding for: " + key.FullName + (name == null ? "" : " named " + name));
            }
            if (binding.isValue || binding.isSingleton && binding.injected)
            {
                if (!binding.injected)
                {
                    binding.injected = true;
                    if (binding.toInject && binding.value != null)
                    {
                        Inject(binding.value);
                    }
                }
                return binding.value;
            }
            try
            {
                if (++depth > 200)
                {
                    throw new InjectionException("Injection loop while making " + key.FullName);
                }
                var instance = Create(binding.concrete ?? binding.keys[0]);
                if (binding.isSingleton)
                {
                    binding.value = instance;
                    binding.injected = true;
                }
                return binding.toInject ? Inject(instance) : instance;
            }
            finally
            {
                depth--;
            }
        }

        private object Create(Type type)
        {
            if (type.IsAbstract)
            {
                throw new InjectionException("Cannot make an instance of abstract type or interface " + type.FullName + ": bind it To a concrete type");
            }
            var ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var ctor = ctors.FirstOrDefault(c => c.IsDefined(typeof(ConstructAttribute), false))
                ?? ctors.FirstOrDefault(c => c.GetParameters().Length == 0)
                ?? ctors.OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (ctor == null)
            {
                return Activator.CreateInstance(type);
            }
            return ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, ctor.GetParameters().Select(p => GetInstance(p.ParameterType, null)).ToArray(), null);
        }

        public object Inject(object target)
        {
            var info = Info(target.GetType());
            foreach (var m in info.members)
            {
                object value;
                try
                {
                    value = GetInstance(m.type, m.name);
                }
                catch (InjectionException e)
                {
                    throw new InjectionException(e.Message + "\n  needed by " + target.GetType().FullName + "." + m.member);
                }
                m.set(target, value);
            }
            foreach (var method in info.postConstructs)
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            return target;
        }

        public void Uninject(object target)
        {
            foreach (var m in Info(target.GetType()).members)
            {
                m.set(target, null);
            }
        }

        private TypeInfo Info(Type type)
        {
            TypeInfo info;
            if (infos.TryGetValue(type, out info))
            {
                return info;
            }
            info = new TypeInfo();
            var seen = new HashSet<MethodInfo>();
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (var t in chain)
            {
                foreach (var p in t.GetProperties(Declared))
                {
                    var attr = p.GetCustomAttribute<InjectAttribute>();
                    var setter = p.GetSetMethod(true);
                    if (attr != null && setter != null && seen.Add(setter.GetBaseDefinition()))
                    {
                        var prop = p;
                        info.members.Add(new Member { member = p.Name, type = p.PropertyType, name = attr.name, set = (o, v) => prop.SetValue(o, v, BindingFlags.DoNotWrapExceptions, null, null, null) });
                    }
                }
                foreach (var f in t.GetFields(Declared))
                {
                    var attr = f.GetCustomAttribute<InjectAttribute>();
                    if (attr != null)
                    {
                        var field = f;
                        info.members.Add(new Member { member = f.Name, type = f.FieldType, name = attr.name, set = (o, v) => field.SetValue(o, v) });
                    }
                }
                foreach (var m in t.GetMethods(Declared))
                {
                    if (m.IsDefined(typeof(PostConstructAttribute), true) && m.GetParameters().Length == 0 && seen.Add(m.GetBaseDefinition()))
                    {
                        info.postConstructs.Add(m.GetBaseDefinition());
                    }
                }
            }
            infos[type] = info;
            return info;
        }
    }
}

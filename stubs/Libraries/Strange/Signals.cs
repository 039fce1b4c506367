// Stands in for StrangeIoC's signal extension (strange.extensions.signal.impl): signals with 0 to 4 values.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        internal Action<BaseSignal, object[]> commandListener;

        public virtual List<Type> GetTypes() => new List<Type>();

        protected static T Unique<T>(T list, T callback) where T : Delegate
        {
            return list != null && Array.IndexOf(list.GetInvocationList(), callback) >= 0 ? list : (T)Delegate.Combine(list, callback);
        }

        protected void DispatchToCommands(params object[] args)
        {
            commandListener?.Invoke(this, args);
        }
    }

    public class Signal : BaseSignal
    {
        private Action listener;
        private Action once;

        public void AddListener(Action callback) => listener = Unique(listener, callback);

        public void AddOnce(Action callback) => once = Unique(once, callback);

        public void RemoveListener(Action callback)
        {
            listener -= callback;
            once -= callback;
        }

        public void Dispatch()
        {
            var o = once;
            once = null;
            listener?.Invoke();
            o?.Invoke();
            DispatchToCommands();
        }
    }

    public class Signal<T> : BaseSignal
    {
        private Action<T> listener;
        private Action<T> once;

        public void AddListener(Action<T> callback) => listener = Unique(listener, callback);

        public void RemoveListener(Action<T> callback)
        {
            listener -= callback;
            once -= callback;
        }

        public override List<Type> GetTypes() => new List<Type> { typeof(T) };

        public void Dispatch(T a)
        {
            var o = once;
            once = null;
            listener?.Invoke(a);
            o?.Invoke(a);
            DispatchToCommands(a);
        }
    }

    public class Signal<T, U> : BaseSignal
    {
        private Action<T, U> listener;
        private Action<T, U> once;

        public void AddListener(Action<T, U> callback) => listener = Unique(listener, callback);

        public void RemoveListener(Action<T, U> callback)
        {
            listener -= callback;
            once -= callback;
        }

        public override List<Type> GetTypes() => new List<Type> { typeof(T), typeof(U) };

        public void Dispatch(T a, U b)
        {
            var o = once;
            once = null;
            listener?.Invoke(a, b);
            o?.Invoke(a, b);
            DispatchToCommands(a, b);
        }
    }

    public class Signal<T, U, V> : BaseSignal
    {
        private Action<T, U, V> listener;
        private Action<T, U, V> once;

        public void AddListener(Action<T, U, V> callback) => listener = Unique(listener, callback);

        public void RemoveListener(Action<T, U, V> callback)
        {
            listener -= callback;
            once -= callback;
        }

        public override List<Type> GetTypes() => new List<Type> { typeof(T), typeof(U), typeof(V) };

        public void Dispatch(T a, U b, V c)
        {
            var o = once;
            once = null;
            listener?.Invoke(a, b, c);
            o?.Invoke(a, b, c);
            DispatchToCommands(a, b, c);
        }
    }

    public class Signal<T, U, V, W> : BaseSignal
    {
        private Action<T, U, V, W> listener;
        private Action<T, U, V, W> once;

        public override List<Type> GetTypes() => new List<Type> { typeof(T), typeof(U), typeof(V), typeof(W) };

        public void Dispatch(T a, U b, V c, W d)
        {
            var o = once;
            once = null;
            listener?.Invoke(a, b, c, d);
            o?.Invoke(a, b, c, d);
            DispatchToCommands(a, b, c, d);
        }
    }
}

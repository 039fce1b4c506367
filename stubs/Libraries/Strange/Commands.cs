// Stands in for StrangeIoC's command extension (strange.extensions.command): commands and the signal command binder.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api
{
    public interface ICommandBinding
    {
        ICommandBinding To<T>();
        ICommandBinding InSequence();
        ICommandBinding Pooled();
    }

    public interface ICommandBinder
    {
        ICommandBinding Bind<T>();
        void Unbind<T>();
    }
}

namespace strange.extensions.command.impl
{
    public class Command
    {
        private Action<Command, bool> onDone;
        private bool finished;

        [Inject]
        public ICommandBinder commandBinder { get; set; }

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        public bool retain { get; private set; }

        public virtual void Execute()
        {
            throw new InvalidOperationException(GetType().FullName + " does not override Command.Execute");
        }

        public void Retain()
        {
            retain = true;
        }

        public void Release()
        {
            retain = false;
            Finish(true);
        }

        public void Fail()
        {
            retain = false;
            Finish(false);
        }

        internal void Run(Action<Command, bool> done)
        {
            finished = false;
            retain = false;
            onDone = done;
            Execute();
            if (!retain)
            {
                Finish(true);
            }
        }

        private void Finish(bool success)
        {
            if (finished)
            {
                return;
            }
            finished = true;
            var done = onDone;
            onDone = null;
            done?.Invoke(this, success);
        }
    }

    public class CommandBinding : ICommandBinding
    {
        internal readonly List<Type> commands = new List<Type>();
        internal bool sequence;
        internal bool pooled;
        internal bool once;

        public ICommandBinding To<T>() => To(typeof(T));

        public ICommandBinding To(Type command)
        {
            commands.Add(command);
            return this;
        }

        public ICommandBinding InSequence()
        {
            sequence = true;
            return this;
        }

        public ICommandBinding Pooled()
        {
            pooled = true;
            return this;
        }
    }

    public class SignalCommandBinder : ICommandBinder
    {
        private readonly Dictionary<BaseSignal, CommandBinding> bindings = new Dictionary<BaseSignal, CommandBinding>();
        private readonly Dictionary<Type, Stack<Command>> pools = new Dictionary<Type, Stack<Command>>();

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        public ICommandBinding Bind<T>() => Bind(typeof(T));

        public ICommandBinding Bind(object key)
        {
            var signal = SignalFor(key, true);
            var binding = new CommandBinding();
            bindings[signal] = binding;
            signal.commandListener -= ReactTo;
            signal.commandListener += ReactTo;
            return binding;
        }

        public void Unbind<T>() => Unbind(typeof(T));

        public void Unbind(object key)
        {
            var signal = SignalFor(key, false);
            if (signal != null && bindings.Remove(signal))
            {
                signal.commandListener -= ReactTo;
            }
        }

        private BaseSignal SignalFor(object key, bool create)
        {
            var type = key as Type;
            if (type == null)
            {
                return (BaseSignal)key;
            }
            if (injectionBinder.GetBinding(type) == null)
            {
                if (!create)
                {
                    return null;
                }
                injectionBinder.Bind(type).ToSingleton();
            }
            return (BaseSignal)injectionBinder.GetInstance(type);
        }

        private void ReactTo(BaseSignal signal, object[] args)
        {
            CommandBinding binding;
            if (!bindings.TryGetValue(signal, out binding))
            {
                return;
            }
            if (binding.once)
            {
                Unbind(signal);
            }
            var commands = binding.commands.ToArray();
            if (binding.sequence)
            {
                RunFrom(commands, 0, binding.pooled, signal, args);
                return;
            }
            foreach (var type in commands)
            {
                Run(type, binding.pooled, signal, args, null);
            }
        }

        private void RunFrom(Type[] commands, int index, bool pooled, BaseSignal signal, object[] args)
        {
            if (index < commands.Length)
            {
                Run(commands[index], pooled, signal, args, () => RunFrom(commands, index + 1, pooled, signal, args));
            }
        }

        private void Run(Type type, bool pooled, BaseSignal signal, object[] args, Action next)
        {
            var command = Make(type, pooled, signal, args);
            command.Run((c, success) =>
            {
                if (pooled)
                {
                    pools[type].Push(c);
                }
                if (success)
                {
                    next?.Invoke();
                }
            });
        }

        private Command Make(Type type, bool pooled, BaseSignal signal, object[] args)
        {
            var types = signal.GetTypes();
            var values = new List<IInjectionBinding>();
            for (var i = 0; i < types.Count; i++)
            {
                values.Add(injectionBinder.Bind(types[i]).ToValue(args[i]).ToInject(false));
            }
            try
            {
                Stack<Command> pool;
                if (pooled && pools.TryGetValue(type, out pool) && pool.Count > 0)
                {
                    return (Command)injectionBinder.injector.Inject(pool.Pop());
                }
                if (pooled && !pools.ContainsKey(type))
                {
                    pools[type] = new Stack<Command>();
                }
                var self = injectionBinder.Bind(type);
                try
                {
                    return (Command)injectionBinder.GetInstance(type);
                }
                finally
                {
                    injectionBinder.Unbind(self);
                }
            }
            finally
            {
                foreach (var value in values)
                {
                    injectionBinder.Unbind(value);
                }
            }
        }
    }
}

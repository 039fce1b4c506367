// Replacement for the maker's Alsanor.ThreadSafe.Async and Alsanor.Lambda concurrency helpers: a computation run on the main thread.
using System;
using System.Threading;
using UnityEngine.Headless;

namespace Alsanor.ThreadSafe.Async
{
    using Alsanor.Lambda.Control.Concurrent;

    public class Async<T>
    {
        readonly Func<T> _computation;

        public Async(Func<T> computation)
        {
            _computation = computation;
        }

        public MainThreadJob<T> OnMainThread()
        {
            return new MainThreadJob<T>(_computation);
        }
    }
}

namespace Alsanor.Lambda.Control.Concurrent
{
    public class MainThreadJob<T>
    {
        public MainThreadJob(Func<T> computation)
        {
            Computation = computation;
        }

        public Func<T> Computation { get; private set; }
    }
}

namespace Alsanor.Lambda.Extensions
{
    using Alsanor.Lambda.Control.Concurrent;

    public static class JobExtensions
    {
        public static T RunSynchronously<T>(this MainThreadJob<T> job)
        {
            if (!Thread.CurrentThread.IsThreadPoolThread)
            {
                return job.Computation();
            }
            var result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                HeadlessPlayer.Post(() =>
                {
                    try
                    {
                        result = job.Computation();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
            {
                throw error;
            }
            return result;
        }
    }
}

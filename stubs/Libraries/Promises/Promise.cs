// Replacement for the Promises library: work run off the main thread, its outcome handed back on the main thread.
using System;
using System.Threading.Tasks;
using UnityEngine.Headless;

namespace Promises
{
    public static class Promise
    {
        public static Promise<T> WithAction<T>(Func<T> action)
        {
            return new Promise<T>(Task.Run(action));
        }
    }

    public class Promise<T>
    {
        readonly Task<T> _task;

        public Promise(Task<T> task)
        {
            _task = task;
        }

        public void QueueOnMainThread(Action<T> onSuccess, Action<Exception> onError, Action onFinally)
        {
            _task.ContinueWith(task => HeadlessPlayer.Post(() =>
            {
                try
                {
                    if (task.IsFaulted)
                    {
                        var error = task.Exception.InnerExceptions.Count == 1 ? task.Exception.InnerException : task.Exception;
                        if (onError != null)
                        {
                            onError(error);
                        }
                    }
                    else if (onSuccess != null)
                    {
                        onSuccess(task.Result);
                    }
                }
                finally
                {
                    if (onFinally != null)
                    {
                        onFinally();
                    }
                }
            }));
        }
    }
}

using System;
using System.Threading.Tasks;

namespace BrivoTra.Episerver.AdaptiveImages.Helpers
{
    public static class AsyncUtil
    {
        /// <summary>
        /// Runs the task on the thread pool, away from any synchronization context, and blocks until
        /// its result; a failure is rethrown as its own exception, not an AggregateException.
        /// </summary>
        public static T RunSync<T>(Func<Task<T>> func)
        {
            return Task.Run(func).GetAwaiter().GetResult();
        }
    }
}

using System;
using System.Linq;
using System.Threading;
using System.ComponentModel;

namespace MelveBex.Threading
{
    /// <summary>
    /// Captures the creating thread's context so later callbacks can be marshalled back to it, for
    /// example UI updates raised from worker threads.
    /// </summary>
    public class ThreadBarrier
    {
        SynchronizationContext _synchronizationContext;

        public ThreadBarrier()
        {
            //  a synchronization context usable by the current thread.  Not the same as SynchronizationContext.Current;
            //  specifically designed for asynchronous operations.
            _synchronizationContext = AsyncOperationManager.SynchronizationContext;
        }

        /// <summary>
        /// Executes the given action on the original thread.
        /// </summary>
        /// <typeparam name="T">Inferred from the action and arg, must be EventArgs</typeparam>
        /// <param name="action">The action to execute</param>
        /// <param name="e">Must be derived from EventArgs</param>
        public void Post<T>(Action<T> action, T e) where T : EventArgs
        {
            // With no context the action runs on a pool thread, so callers cannot rely on thread
            // affinity in that case.
            if (_synchronizationContext == null)
                ThreadPool.QueueUserWorkItem(o => action(e));
            else
                _synchronizationContext.Post(o => action(e), null);
        }

        /// <summary>
        /// Synchronously executes the given action and event args on the original thread.
        /// </summary>
        /// <typeparam name="T">Must be derived from EventArgs.</typeparam>
        /// <param name="action">The action to execute.</param>
        /// <param name="e">Must be derived from EventArgs</param>
        public void Send<T>(Action<T> action, T e) where T : EventArgs
        {
            // Without a context the action runs inline on the calling thread; with one, the caller
            // blocks until the target thread has run it.
            if (_synchronizationContext == null)
                action(e);
            else
                _synchronizationContext.Send(o => action(e), null);
        }

    }
}

// Stands in for the RSG promise library (namespace RSG): the non-generic promise, with the members its callers use.
using System;
using System.Collections.Generic;

namespace RSG
{
    public interface IPromise
    {
        /// <summary>
        /// Runs onResolved or onRejected once the promise settles (at once if it already has).
        /// </summary>
        void Done(Action onResolved, Action<Exception> onRejected);
    }

    public class Promise : IPromise
    {
        private readonly object sync = new object();
        private readonly List<Action> resolveHandlers = new List<Action>();
        private readonly List<Action<Exception>> rejectHandlers = new List<Action<Exception>>();
        private bool pending = true;
        private Exception rejectionException;

        public void Resolve()
        {
            Settle(null);
            foreach (Action handler in resolveHandlers)
            {
                handler();
            }
        }

        public void Reject(Exception ex)
        {
            Settle(ex);
            foreach (Action<Exception> handler in rejectHandlers)
            {
                handler(ex);
            }
        }

        public void Done(Action onResolved, Action<Exception> onRejected)
        {
            lock (sync)
            {
                if (pending)
                {
                    resolveHandlers.Add(onResolved);
                    rejectHandlers.Add(onRejected);
                    return;
                }
            }
            if (rejectionException == null)
            {
                onResolved();
            }
            else
            {
                onRejected(rejectionException);
            }
        }

        private void Settle(Exception ex)
        {
            lock (sync)
            {
                if (!pending)
                {
                    throw new InvalidOperationException("A promise can only be resolved or rejected while it is still pending.");
                }
                pending = false;
                rejectionException = ex;
            }
        }
    }
}

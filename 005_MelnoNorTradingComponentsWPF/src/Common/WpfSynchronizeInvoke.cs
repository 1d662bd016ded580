/*
 * Adapts a WPF Dispatcher to ISynchronizeInvoke, so code written against that interface can
 * marshal calls onto the dispatcher thread. BeginInvoke queues work at Normal priority and wraps
 * the DispatcherOperation in AsyncResult. AsyncResult counts an operation as done once it has
 * completed or been aborted, and it creates its wait handle only on first request. EndInvoke never
 * blocks: it returns a result only for an operation that has already finished.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;
using System.Threading;

namespace MelnoNor.Trading.Components.WPF.Common
{
    public class WpfSynchronizeInvoke : ISynchronizeInvoke
    {
        private readonly Dispatcher dispatcher;

        public WpfSynchronizeInvoke(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public bool InvokeRequired
        {
            // True when the caller is not on the dispatcher's thread.
            get { return !dispatcher.CheckAccess(); }
        }

        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            return new AsyncResult(dispatcher.BeginInvoke(method, DispatcherPriority.Normal, args));
        }

        public object EndInvoke(IAsyncResult result)
        {
            AsyncResult dispatcherResult = result as AsyncResult;
            if (dispatcherResult != null && dispatcherResult.IsCompleted)
            {
                return dispatcherResult.Result;
            }

            // Also reached for results from other sources and for operations still pending,
            // instead of waiting.
            throw new NotSupportedException("Dispatcher doesn't support EndInvoke");
        }

        public object Invoke(Delegate method, object[] args)
        {
            // Runs synchronously on the dispatcher thread and blocks the caller until the call
            // returns.
            return dispatcher.Invoke(method, args);
        }

        class AsyncResult : IAsyncResult
        {
            private DispatcherOperation operation;

            public AsyncResult(DispatcherOperation operation)
            {
                this.operation = operation;

                operation.Aborted += operation_Aborted;
                operation.Completed += operation_Completed;
            }

            private EventWaitHandle asyncWaitHandle;
            private readonly object waitHandleLock = new object();
            public WaitHandle AsyncWaitHandle
            {
                get
                {
                    lock (waitHandleLock)
                    {
                        if (asyncWaitHandle == null)
                        {
                            // Starting the handle in the IsCompleted state means a handle
                            // requested after completion is already signalled.
                            asyncWaitHandle = new ManualResetEvent(IsCompleted);
                        }
                    }

                    return asyncWaitHandle;
                }
            }

            public object AsyncState
            {
                // Always null; no state object is recorded.
                get { return null; }
            }

            public bool CompletedSynchronously
            {
                // Always false, since work is always queued to the dispatcher.
                get { return false; }
            }

            public object Result
            {
                get { return operation.Result; }
            }

            void operation_Completed(object sender, EventArgs e)
            {
                OnCompleted();
            }

            void operation_Aborted(object sender, EventArgs e)
            {
                OnCompleted();
            }

            void OnCompleted()
            {
                // Both handlers are detached on the first of the two events, so OnCompleted runs
                // once.
                operation.Aborted -= operation_Aborted;
                operation.Completed -= operation_Completed;

                // Shares the lock with AsyncWaitHandle, so a handle created at the same moment is
                // either set here or created already signalled.
                lock (waitHandleLock)
                {
                    if (asyncWaitHandle != null)
                    {
                        asyncWaitHandle.Set();
                    }
                }
            }

            public bool IsCompleted
            {
                get
                {
                    return operation.Status ==
                        DispatcherOperationStatus.Completed ||
                        operation.Status == DispatcherOperationStatus.Aborted;
                }
            }
        }
    }
}

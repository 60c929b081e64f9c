using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace FenraNo.Interop
{
    /// <summary>
    /// Lets code that takes an <see cref="ISynchronizeInvoke"/> run its calls on the thread of a
    /// WPF dispatcher.
    /// </summary>
    public class SiCDispatcherSynchronizeInvokeAdapter : ISynchronizeInvoke
    {
        private readonly Dispatcher _dispatcher;

        public SiCDispatcherSynchronizeInvokeAdapter(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public bool InvokeRequired => !_dispatcher.CheckAccess();

        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            return new Result(_dispatcher.BeginInvoke(method, args));
        }

        public object EndInvoke(IAsyncResult result)
        {
            DispatcherOperation operation = ((Result)result).Operation;
            operation.Wait();
            return operation.Result;
        }

        public object Invoke(Delegate method, object[] args)
        {
            return _dispatcher.Invoke(method, args);
        }

        private class Result : IAsyncResult
        {
            public Result(DispatcherOperation operation)
            {
                Operation = operation;
            }

            public DispatcherOperation Operation { get; private set; }

            public bool IsCompleted => Operation.Status == DispatcherOperationStatus.Completed || Operation.Status == DispatcherOperationStatus.Aborted;

            public System.Threading.WaitHandle AsyncWaitHandle => ((IAsyncResult)Operation.Task).AsyncWaitHandle;

            public object AsyncState => null;

            public bool CompletedSynchronously => false;
        }
    }
}

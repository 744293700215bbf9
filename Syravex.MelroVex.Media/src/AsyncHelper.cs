/*
 * Wraps the asynchronous call of a SyncQueryUrl delegate in an IAsyncResult of its own, so the
 * caller keeps its own state and callback while the helper tracks the delegate's real result.
 * BeginInvoke starts the delegate with OnInvoked as the inner callback. OnInvoked stores the
 * completed result and forwards the helper to the caller's callback. EndInvoke takes that helper
 * back and collects the Uri array from the delegate.
 */
using System;
using System.Threading;

namespace Syravex.MelroVex.Media
{
    public class AsyncHelper : IAsyncResult
    {
        public SyncQueryUrl SyncQueryUrlDelegate { get; private set; }
        public object AsyncState { get; private set; }
        public IAsyncResult AsyncResult { get; private set; }
        public AsyncCallback AsyncCallback { get; private set; }

        public WaitHandle AsyncWaitHandle
        {
            get { return AsyncResult.AsyncWaitHandle; }
        }

        public bool CompletedSynchronously
        {
            get { return AsyncResult.CompletedSynchronously; }
        }

        public bool IsCompleted
        {
            get { return AsyncResult.IsCompleted; }
        }

        public static IAsyncResult BeginInvoke(SyncQueryUrl del, AsyncCallback callback, object obj)
        {
            AsyncHelper helper = new AsyncHelper();
            helper.SyncQueryUrlDelegate = del;
            helper.AsyncState = obj;
            helper.AsyncCallback = callback;
            // The helper itself is passed as the inner state so OnInvoked can find it; the
            // caller's state lives in AsyncState instead.
            helper.AsyncResult = del.BeginInvoke(new AsyncCallback(OnInvoked), helper);
            return helper;
        }


        private static void OnInvoked(object obj)
        {
            IAsyncResult ar = obj as IAsyncResult;
            AsyncHelper helper = ar.AsyncState as AsyncHelper;
            if (helper != null)
            {
                helper.AsyncResult = ar;
            }
            if (helper != null && helper.AsyncCallback != null)
            {
                // The caller's callback gets the helper, not the inner result, so it can hand it
                // straight to EndInvoke.
                helper.AsyncCallback(helper);
            }
        }

        public static Uri[] EndInvoke(IAsyncResult ar)
        {
            AsyncHelper helper = ar as AsyncHelper;
            // The argument must be the object returned by BeginInvoke, since the cast and the
            // delegate lookup depend on it.
            return helper.SyncQueryUrlDelegate.EndInvoke(helper.AsyncResult);
        }
    }

    
}

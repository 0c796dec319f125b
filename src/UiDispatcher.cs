using System;
using System.Threading;
using System.Windows.Threading;

namespace LormeDor.Front.UI
{
    /// <summary>
    /// The plug-in's UI thread: one STA thread running a WPF dispatcher, started on first use.
    /// Actions are queued on it and run there in the order queued.
    /// </summary>
    public static class UiDispatcher
    {
        private static readonly object sync = new object();

        private static Dispatcher dispatcher;

        public static void DispatcherCallback(Action action)
        {
            GetDispatcher().BeginInvoke(DispatcherPriority.Normal, action);
        }

        private static Dispatcher GetDispatcher()
        {
            lock (sync)
            {
                if (dispatcher == null)
                {
                    Dispatcher created = null;
                    var ready = new ManualResetEvent(false);
                    var thread = new Thread(() =>
                    {
                        created = Dispatcher.CurrentDispatcher;
                        ready.Set();
                        Dispatcher.Run();
                    });
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.IsBackground = true;
                    thread.Start();
                    ready.WaitOne();
                    dispatcher = created;
                }
                return dispatcher;
            }
        }
    }
}

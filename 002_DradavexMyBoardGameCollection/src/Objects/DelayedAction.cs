using System;
using System.Threading;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Objects
{
    /// <summary>
    /// Debounce: each Execute restarts the delay, and Action runs only once calls have paused for
    /// DelayTime milliseconds.
    /// </summary>
    public class DelayedAction
    {
        private Thread _searchTimerThread;
        public Action Action { get; set; }
        public int DelayTime { get; set; } = 500;
        public bool ExecuteOnUIThread { get; set; } = true;

        public DelayedAction(Action action)
        {
            Action = action;
        }

        private void StopSearchTimer()
        {
            // On UWP the running timer is never aborted.
            if (Device.RuntimePlatform != "UWP" && _searchTimerThread != null)
                _searchTimerThread.Abort();
        }

        private void StartSearchTimer()
        {
            // On UWP a call made while a timer is pending is ignored instead of restarting the
            // delay.
            if (_searchTimerThread != null && Device.RuntimePlatform == "UWP")
                return;

            StopSearchTimer();
            _searchTimerThread = new Thread(() =>
            {
                Thread.Sleep(DelayTime);

                if (ExecuteOnUIThread)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Action();
                        _searchTimerThread = null;
                    });
                }
                else
                {
                    Action();
                    _searchTimerThread = null;
                }
            });
            _searchTimerThread.Start();
        }

        public void Execute()
        {
            StartSearchTimer();
        }
    }
}

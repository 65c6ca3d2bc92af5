/*
 * Debounces an action. Each Execute starts a background thread that sleeps DelayTime milliseconds
 * (500 by default) and then runs Action, on the main thread unless ExecuteOnUIThread is false.
 * Outside UWP, each new Execute replaces the current thread reference, so a sleeping thread that
 * is no longer current does nothing and only the last call in a burst runs. On UWP, Execute is
 * ignored while a timer is pending, so the first call of a burst runs once after the delay.
 */
using System;
using System.Threading;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Objects
{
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
            // On UWP the running timer is never stopped. Elsewhere a timer no longer current does
            // nothing when it wakes (Thread.Abort throws on .NET Core and later).
            if (Device.RuntimePlatform != "UWP" && _searchTimerThread != null)
                _searchTimerThread = null;
        }

        private void StartSearchTimer()
        {
            if (_searchTimerThread != null && Device.RuntimePlatform == "UWP")
                return;

            StopSearchTimer();
            _searchTimerThread = new Thread(() =>
            {
                Thread.Sleep(DelayTime);
                // Captures this thread's identity so it can later check whether a newer Execute
                // has replaced it.
                var timer = Thread.CurrentThread;

                if (ExecuteOnUIThread)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The check is repeated on the main thread at run time, so an Execute that
                        // arrives while this call is queued still cancels it.
                        if (_searchTimerThread != timer)
                            return;
                        Action();
                        // Clearing the reference lets the next Execute start a timer on UWP.
                        _searchTimerThread = null;
                    });
                }
                else if (_searchTimerThread == timer)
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

/*
 * Counts down to EndDate on the Xamarin.Forms device timer and exposes the time left as a bindable
 * RemainTime. Start schedules a repeating callback that recomputes RemainTime from the clock.
 * While more than one second is left it raises Ticked; otherwise it raises Completed and ends that
 * timer. Stop recomputes RemainTime, raises Completed when at most a second is left, and cancels
 * every timer started before it. EndDate must be set before Start.
 */
using System;
using System.Threading;
using Xamarin.Forms;

namespace Mobility.Helper
{
    public class Countdown : BindableObject
    {
        public event Action Completed;
        public event Action Ticked;
        public DateTime EndDate { get; set; }


        private TimeSpan _remainTime;
        private CancellationTokenSource cancellation;
        public TimeSpan RemainTime
        {
            get
            {
                return _remainTime;
            }
            private set
            {
                _remainTime = value;
                OnPropertyChanged(nameof(RemainTime));
            }
        }
        public Countdown()
        {
            cancellation = new CancellationTokenSource();
        }
        public void Start(int seconds = 1)
        {
            // Each timer keeps the token source that was current when it started. Stop swaps in a
            // new source and cancels this one, so this timer returns false on its next tick while
            // later Starts use the fresh source.
            CancellationTokenSource cts = cancellation;
            Device.StartTimer(
                TimeSpan.FromSeconds(seconds),
                () =>
                {
                    if (cts.IsCancellationRequested) return false;

                    RemainTime = EndDate - DateTime.Now;

                    if (RemainTime.TotalSeconds > 1)
                    {
                        Ticked?.Invoke();
                    }
                    else
                    {
                        Completed?.Invoke();
                    }

                    // Returning false stops Device.StartTimer from calling again, so each timer
                    // raises Completed at most once.
                    return RemainTime.TotalSeconds > 1;

                });

        }
        public void Stop()
        {

            RemainTime = EndDate - DateTime.Now;

            if (RemainTime.TotalSeconds <= 1)
            {
                Completed?.Invoke();
            }
            Interlocked.Exchange(ref cancellation, new CancellationTokenSource()).Cancel();
        }
    }
}

using System;
using System.Threading;
using System.Threading.Tasks;

namespace MelnoNor.Trading.Notifications
{
    public interface INotificationService<T>
    {
        void Notify(T item);
    }

    /// <summary>Hands each notification to an action.</summary>
    public class RelayNotificationService<T> : INotificationService<T>
    {
        private readonly Action<T> action;

        public RelayNotificationService(Action<T> action) { this.action = action; }

        public void Notify(T item) { action(item); }
    }

    /// <summary>
    /// Passes on at most one notification per period, the latest, on the given scheduler: prices
    /// that change many times a second update a view a few times a second.
    /// </summary>
    public class NotificationSampler<T> : INotificationService<T>, IDisposable
    {
        private readonly INotificationService<T> target;
        private readonly TaskScheduler scheduler;
        private readonly Timer timer;
        private readonly object sync = new object();
        private T latest;
        private bool pending;

        public NotificationSampler(INotificationService<T> target, int periodMilliseconds, TaskScheduler scheduler)
        {
            this.target = target;
            this.scheduler = scheduler;
            timer = new Timer(_ => Flush(), null, periodMilliseconds, periodMilliseconds);
        }

        public void Notify(T item)
        {
            lock (sync)
            {
                latest = item;
                pending = true;
            }
        }

        private void Flush()
        {
            T item;
            lock (sync)
            {
                if (!pending) { return; }
                pending = false;
                item = latest;
            }
            Task.Factory.StartNew(() => target.Notify(item), CancellationToken.None, TaskCreationOptions.None, scheduler);
        }

        public void Dispose() { timer.Dispose(); }
    }
}

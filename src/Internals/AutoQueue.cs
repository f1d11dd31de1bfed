/*
 * Runs queued items one at a time on a timed background loop. A countdown drops by 100 ms per
 * tick, and when it reaches zero one item is dequeued and passed to Action on the WPF dispatcher
 * thread. After an item runs, the countdown restarts at Cooldown; with nothing queued it restarts
 * at Interval. Delay lengthens the current wait, and Stop ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

using System.Windows;

namespace Void_Buddy.Internals
{
    public class AutoQueue<T>
    {
        public ConcurrentQueue<T> Queue { get; } = new ConcurrentQueue<T>();
        private readonly CancellationTokenSource CTS = new CancellationTokenSource();
        public int Interval { get; private set; }
        public int Cooldown { get; private set; }
        public int TimeRemaining { get; private set; }
        public Action<T> Action { get; private set; }

        public AutoQueue(int _interval, int _cooldown, Action<T> _action)
        {
            Interval = _interval;
            Cooldown = _cooldown;
            TimeRemaining = _interval;
            Action = _action;
        }

        public void Enqueue(T _item)
        {
            Queue.Enqueue(_item);
        }

        public void Delay(int _delay)
        {
            TimeRemaining += _delay;
        }

        public Task StartAsync()
        {
            return Task.Run(async () =>
            {
                while (!CTS.Token.IsCancellationRequested)
                {
                    // Stop cancels this token, so the delay throws and the returned task ends
                    // cancelled instead of running another tick.
                    await Task.Delay(100, CTS.Token);
                    TimeRemaining -= 100;
                    if (TimeRemaining <= 0)
                    {
                        if (Queue.TryDequeue(out T item))
                        {
                            // Invoke blocks until the action finishes, so the countdown is paused
                            // while it runs. Example: Interval 1000 and Cooldown 3000 give the
                            // first item after about 1000 ms and the next one 3000 ms after that.
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                Action?.Invoke(item);
                            });
                            TimeRemaining = Cooldown;
                        }
                        else
                        {
                            TimeRemaining = Interval;
                        }
                    }
                }
            });
        }

        public void Stop()
        {
            CTS.Cancel();
        }
    }
}

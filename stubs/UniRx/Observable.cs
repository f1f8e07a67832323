// Stand-in for UniRx: Observable.Timer, whose subscriber runs once on the engine stand-in's host loop
// when that much game time has passed (never on another thread).
using System;
using UnityEngine;

namespace UniRx
{
    public static class Observable
    {
        public static TimerObservable Timer(TimeSpan dueTime) => new TimerObservable(dueTime);
    }

    public class TimerObservable
    {
        readonly TimeSpan dueTime;

        internal TimerObservable(TimeSpan dueTime)
        {
            this.dueTime = dueTime;
        }

        public void Subscribe(Action<long> onNext) => Host.Schedule((float)dueTime.TotalSeconds, () => onNext(0));
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Calrafen.Utilities
{
    public static class SchedulerService
    {
        /// <summary>
        /// Holds every timer, so none is collected while the program runs.
        /// </summary>
        private static readonly List<Timer> timers = new List<Timer>();

        /// <summary>
        /// Runs action every day at time ("HH:mm"), first today if that time is still ahead, else
        /// tomorrow. The action runs on a pool thread.
        /// </summary>
        public static void DailyInterval(string time, Action action)
        {
            DateTime first = DateTime.ParseExact(time, "HH:mm", CultureInfo.InvariantCulture);
            if (first <= DateTime.Now)
            {
                first = first.AddDays(1);
            }
            lock (timers)
            {
                timers.Add(new Timer(state => action(), null, first - DateTime.Now, TimeSpan.FromDays(1)));
            }
        }
    }
}

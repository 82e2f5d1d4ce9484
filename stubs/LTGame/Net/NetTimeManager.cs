// Stand-in for the LTGame framework's NetTimeManager (not the studio's code): "network" time from this machine's clock.
using System;

namespace LTGame.Net
{
    public class NetTimeManager
    {
        /// <summary>
        /// Added to the clock; tests move days with it.
        /// </summary>
        public static TimeSpan offset;

        public bool isNetTimeAvaliable
        {
            get { return true; }
        }

        public DateTime netTime
        {
            get { return DateTime.Now + offset; }
        }
    }
}

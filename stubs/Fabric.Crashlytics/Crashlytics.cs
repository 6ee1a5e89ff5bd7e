// Stand-in for Fabric Crashlytics, a crash-reporting service: it prints what it would report.
using System;
using System.Collections.Generic;

namespace Fabric.Crashlytics
{
    public class Crashlytics
    {
        static readonly Dictionary<string, string> keys = new Dictionary<string, string>();

        public static void SetKeyValue(string key, string value)
        {
            keys[key] = value;
            Console.WriteLine("[crashlytics] key " + key + " = " + value);
        }

        public static void ThrowNonFatal()
        {
            Console.WriteLine("[crashlytics] non-fatal reported (" + string.Join(", ", keys) + ")");
        }
    }
}

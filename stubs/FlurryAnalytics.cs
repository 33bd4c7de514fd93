// Stand-in for the Flurry analytics service (Prime31.FlurryAnalytics): nothing is sent; it prints the
// session start and each event with its parameters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
    public static class FlurryAnalytics
    {
        public static void startSession(string apiKey, bool sendErrors) => Console.WriteLine("Flurry: session started");

        public static void logEvent(string eventName) => Console.WriteLine("Flurry: event " + eventName);

        public static void logEvent(string eventName, Dictionary<string, string> parameters)
        {
            Console.WriteLine("Flurry: event " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}");
        }
    }
}

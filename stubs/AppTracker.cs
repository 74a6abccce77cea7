// Plain stand-in for the AppTracker ad SDK, an ad service: it shows no real ad. A cached placement
// loads and closes at once; any other fails.
using System;
using System.Collections.Generic;

public static class AppTrackerAndroid
{
    public static event Action<string> onModuleClosedEvent;
    public static event Action<string, string, bool> onModuleFailedEvent;
    public static event Action<string> onModuleLoadedEvent;
    public static event Action<string> onModuleCachedEvent;

    static readonly HashSet<string> cached = new HashSet<string>();

    public static void startSession(string key) { }

    public static void loadModuleToCache(string placement)
    {
        cached.Add(placement);
        onModuleCachedEvent?.Invoke(placement);
    }

    public static void loadModule(string placement)
    {
        if (!cached.Contains(placement))
        {
            onModuleFailedEvent?.Invoke(placement, "not cached", false);
            return;
        }
        onModuleLoadedEvent?.Invoke(placement);
        onModuleClosedEvent?.Invoke(placement);
    }
}

/*
 * Invokes each handler of a delegate separately, so that one failing handler can be logged instead
 * of stopping the rest.
 */
using System;

public static class SafeInvokeExtensions
{
    private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("SafeInvoke");

    /// <summary>
    /// Always catches and logs each handler's exception; a null delegate does nothing.
    /// </summary>
    public static void SafeInvoke<T>(this Action<T> action, T arg)
    {
        if (action == null)
        {
            return;
        }

        foreach (Action<T> handler in action.GetInvocationList())
        {
            try
            {
                handler(arg);
            }
            catch (Exception e)
            {
                Log.Error($"Handler {handler.Method.Name} failed", e);
            }
        }
    }

    /// <summary>
    /// With catchExceptions false, the filter lets the exception escape, so the remaining handlers
    /// are skipped.
    /// </summary>
    public static void SafeInvoke(this Action action, bool catchExceptions)
    {
        if (action == null)
        {
            return;
        }

        foreach (Action handler in action.GetInvocationList())
        {
            try
            {
                handler();
            }
            catch (Exception e) when (catchExceptions)
            {
                Log.Error($"Handler {handler.Method.Name} failed", e);
            }
        }
    }
}

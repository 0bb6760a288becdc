/*
 * Writes API traffic to the "Api" logger. Requests and responses go out at debug level with "-->"
 * and "<--" markers, and failures at error level with the exception type and message.
 */
using System;
using XLog;

namespace ApiCommunication.Logger
{
    public class ApiLogger : IApiLogger
    {
        private static readonly XLog.Logger Log = LogManager.Default.GetLogger("Api");

        public void LogRequest(string method, Uri uri, string body)
        {
            // body is null for GET requests and prints as nothing.
            Log.Debug($"--> {method} {uri} {body}");
        }

        public void LogResponse(Uri uri, int statusCode, string body)
        {
            Log.Debug($"<-- {statusCode} {uri} {body}");
        }

        public void LogFailure(Uri uri, Exception exception)
        {
            Log.Error($"<-- failed {uri}: {exception.GetType().Name} {exception.Message}");
        }
    }
}

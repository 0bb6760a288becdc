/*
 * Receives each request, and then its response or failure, as ApiRequestManager processes a call.
 */
using System;

namespace ApiCommunication.Logger
{
    public interface IApiLogger
    {
        void LogRequest(string method, Uri uri, string body);
        void LogResponse(Uri uri, int statusCode, string body);
        void LogFailure(Uri uri, Exception exception);
    }
}

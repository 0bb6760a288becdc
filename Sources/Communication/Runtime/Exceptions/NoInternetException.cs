/*
 * Raised by HttpService when a host is unreachable or a request times out.
 */
using System;
using Core;

namespace Infra.Communication.Exceptions
{
    public class NoInternetException : AppException
    {
        public NoInternetException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }
}

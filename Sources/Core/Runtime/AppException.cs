/*
 * The base exception for application errors, constructed with a message and an inner exception.
 */
using System;

namespace Core
{
    public class AppException : Exception
    {
        public AppException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

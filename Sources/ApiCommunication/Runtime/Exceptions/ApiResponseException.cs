/*
 * An app exception carrying either a server-supplied error code or the HTTP status code, with no
 * inner exception.
 */
using Core;

namespace ApiCommunication.Exceptions
{
    public class ApiResponseException : AppException
    {
        public int ErrorCode { get; }

        public ApiResponseException(int errorCode, string message) : base(message, null)
        {
            ErrorCode = errorCode;
        }
    }
}

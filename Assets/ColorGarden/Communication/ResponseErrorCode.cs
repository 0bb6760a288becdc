/*
 * Lists server error codes. AuthErrors holds the two codes that make the expired-session step log
 * in again and replay the request.
 */
using System.Collections.Generic;

namespace ColorGarden.Communication
{
    public static class ResponseErrorCode
    {
        public const int BadRequest = 1000;
        public const int InvalidSessionToken = 1001;
        public const int SessionTokenExpired = 1002;

        public static readonly HashSet<int> AuthErrors = new HashSet<int> { InvalidSessionToken, SessionTokenExpired };
    }
}

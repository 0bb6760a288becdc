/*
 * Immutable per-call options: whether a failed request should be repeated, and whether it is an
 * authentication request (false by default).
 */
namespace ApiCommunication.API.Infra.Conveyor
{
    public class RequestExecutionParams
    {
        public bool RepeatOnFailure { get; }
        public bool IsAuthRequest { get; }

        public RequestExecutionParams(bool repeatOnFailure, bool isAuthRequest = false)
        {
            RepeatOnFailure = repeatOnFailure;
            IsAuthRequest = isAuthRequest;
        }
    }
}

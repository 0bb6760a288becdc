/*
 * Retry helpers for asynchronous calls. RetryOnException runs a task again after a chosen
 * exception type, calling a handler between attempts. RetryOnAuthException builds on it: for API
 * auth error codes it re-authenticates through the login service, and it rethrows any other
 * exception. RetryIfNoInternetWithReconnectPopup keeps retrying an action after general failures,
 * showing the popup for five seconds and then pausing one second before the next try. Timeouts and
 * no-internet errors go straight back to the caller.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using ApiCommunication.Exceptions;
using ColorGarden.Communication;
using Game.BELBEREL_Engine.Scripts.Common;
using Infra.Communication.Exceptions;
using XLog;

namespace Infra.Communication.Strategy
{
    public class ExecutionStrategies: BasicExecutionStrategies, IExecutionStrategies
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ExecutionStrategies");

        private readonly ILoginService _loginService;

        public ExecutionStrategies(ILoginService loginService)
        {
            _loginService = loginService;
        }

        public async Task<T> RetryOnException<T, TException>(
            Func<Task<T>> funcOfTask, 
            Func<TException, Task> funcOnException, 
            T defaultValue, 
            CancellationToken cancellationToken = default,
            int maximumRetries = 1)
            where TException : Exception
        {
            T result = defaultValue;
            
            // With maximumRetries set to 1, the first attempt fails with TException and the
            // handler runs. The second attempt's failure is rethrown, so there are at most
            // maximumRetries + 1 calls. If cancellation stops the loop first, defaultValue is
            // returned, because result changes only on success.
            for (int numRetry = 0; !cancellationToken.IsCancellationRequested && numRetry <= maximumRetries; ++numRetry)
            {
                try
                {
                    result = await funcOfTask();
                    break; // success!
                }
                catch (TException e)
                {
                    if (numRetry >= maximumRetries)
                    {
                        // No retries left, so rethrow the exception to be caught by whoever called CommunicationManager.RetryOnException
                        throw;
                    }

                    // If this handler throws, its exception leaves the method and no further
                    // attempts are made.
                    await funcOnException(e);
                }
                catch (Exception e)
                {
                    // Any other exception type is logged at debug level and rethrown at once, with
                    // no retry.
                    Log.Debug($"{e.GetType().Name}. Additions: {e.Message}");
                    throw;
                }
            }

            return result;
        }

        public Task<T> RetryOnAuthException<T, TException>(
            Func<Task<T>> funcOfTask, 
            T defaultValue, 
            CancellationToken cancellationToken, 
            int maximumRetries = 1) where TException : Exception
        {
            return RetryOnException<T, TException>(funcOfTask, async e =>
            {
                // Authenticate runs before the next attempt only for an ApiResponseException whose
                // error code is in AuthErrors.
                if (e is ApiResponseException apiException && ResponseErrorCode.AuthErrors.Contains(apiException.ErrorCode))
                {
                    await _loginService.Authenticate();
                }
                else
                {
                    // Rethrowing through ExceptionDispatchInfo keeps the original stack trace and
                    // ends the retries through the handler's failure.
                    ExceptionDispatchInfo.Capture(e).Throw();
                }
            }, defaultValue, cancellationToken, maximumRetries);
        }

        public async Task RetryIfNoInternetWithReconnectPopup(Func<Task> funcOfTask, IView popup,
            CancellationToken token)
        {
            while (true)
            {
                // Cancellation is checked only before each attempt. The two delays do not observe
                // the token, so a cancel during the six-second wait takes effect at the start of
                // the next pass.
                token.ThrowIfCancellationRequested();
                try
                {
                    await funcOfTask();
                    return;
                }
                catch (TimeoutException)
                {
                    throw;
                }
                catch (NoInternetException)
                {
                    throw;
                }
                // ReSharper disable once CatchAllClause
                catch (Exception)
                {
                    popup.SetActive(true);

                    await Task.Delay(5000);

                    popup.SetActive(false);

                    await Task.Delay(1000);
                }
            }
        }
    }
}

/*
 * Adds retry wrappers for asynchronous work on top of the basic execution strategies. One retries
 * while there is no internet and is given a reconnect popup view. The other two retry a
 * value-returning task when the given exception type is thrown, taking a default value and a retry
 * limit that defaults to one.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Game.BELBEREL_Engine.Scripts.Common;

namespace Infra.Communication.Strategy
{
    public interface IExecutionStrategies : IBasicExecutionStrategies
    {
        Task RetryIfNoInternetWithReconnectPopup(Func<Task> funcOfTask, IView popup, CancellationToken token);

        /// <summary>
        /// funcOnException receives each caught exception of type TException before the next
        /// attempt, so recovery work such as re-authentication can run between tries.
        /// </summary>
        Task<T> RetryOnException<T, TException>(Func<Task<T>> funcOfTask, Func<TException, Task> funcOnException,
            T defaultValue, CancellationToken cancellationToken, int maximumRetries = 1) where TException : Exception;

        Task<T> RetryOnAuthException<T, TException>(Func<Task<T>> funcOfTask, T defaultValue = default,
            CancellationToken cancellationToken = default, int maximumRetries = 1) where TException : Exception;
    }
}

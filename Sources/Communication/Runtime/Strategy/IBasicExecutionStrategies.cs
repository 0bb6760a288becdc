/*
 * The contract for running an async call while swallowing one chosen exception type.
 */
using System;
using System.Threading.Tasks;

namespace Infra.Communication.Strategy
{
    public interface IBasicExecutionStrategies
    {
        Task<T> IgnoreException<TException, T>(Func<Task<T>> func, T defaultValue = default) where TException : Exception;
    }
}

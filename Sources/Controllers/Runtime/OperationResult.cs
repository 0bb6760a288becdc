/*
 * The outcome of a controller: the parameterless constructor makes a cancelled result with Result
 * left at default, while the other constructor marks it completed.
 */
namespace Infra.Controllers.Core
{
    public class OperationResult<T>
    {
        public OperationResult()
        {
        }

        public OperationResult(T result)
        {
            IsCompleted = true;
            Result = result;
        }

        public bool IsCompleted { get; }

        public bool IsCancelled => !IsCompleted;

        public T Result { get; }
    }
}

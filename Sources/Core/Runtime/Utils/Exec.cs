/*
 * The entry point that starts an AsyncBlockBuilder for chaining decorators around an async block.
 */
using System;
using System.Threading.Tasks;

namespace Core.Utils
{
    public static class Exec
    {
        public static AsyncBlockBuilder<T> AsyncBlock<T>(Func<Task<T>> block)
        {
            return new AsyncBlockBuilder<T>(block);
        }
    }
}

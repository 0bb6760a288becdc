/*
 * Wraps an async block in decorators, with the latest With call becoming the outermost layer.
 */
using System;
using System.Threading.Tasks;

namespace Core.Utils
{
    public class AsyncBlockBuilder<T>
    {
        private Func<Task<T>> _block;

        public AsyncBlockBuilder(Func<Task<T>> block)
        {
            _block = block;
        }

        /// <summary>
        /// After With(A).With(B), Build runs B, whose inner function runs A around the original
        /// block.
        /// </summary>
        public AsyncBlockBuilder<T> With(Func<Func<Task<T>>, Task<T>> decorator)
        {
            var inner = _block;
            _block = () => decorator(inner);
            return this;
        }

        /// <summary>
        /// Each call runs the whole chain again, including the block.
        /// </summary>
        public Task<T> Build()
        {
            return _block();
        }
    }
}

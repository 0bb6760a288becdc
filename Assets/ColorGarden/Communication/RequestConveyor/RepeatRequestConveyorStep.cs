/*
 * A conveyor step that retries calls failing with NoInternetException, waiting one second between
 * attempts, but only when the execution params allow repeats.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Infra.Communication.Exceptions;

namespace ColorGarden.Communication.RequestConveyor
{
    public class RepeatRequestConveyorStep : IRequestConveyorStep
    {
        private const int MaxRepeats = 2;
        private static readonly TimeSpan RepeatDelay = TimeSpan.FromSeconds(1);

        public async Task<T> Execute<T>(RpcAddress rpc, RequestExecutionParams executionParams,
            Func<RpcAddress, Task<T>> next)
        {
            for (var repeat = 0; ; repeat++)
            {
                try
                {
                    return await next(rpc);
                }
                catch (NoInternetException) when (executionParams.RepeatOnFailure && repeat < MaxRepeats)
                {
                    await Task.Delay(RepeatDelay);
                }
            }
        }
    }
}

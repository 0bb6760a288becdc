/*
 * One stage of a request pipeline; it runs around next and may pass a different RpcAddress onward.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.Network;

namespace ApiCommunication.API.Infra.Conveyor
{
    public interface IRequestConveyorStep
    {
        Task<T> Execute<T>(RpcAddress rpc, RequestExecutionParams executionParams, Func<RpcAddress, Task<T>> next);
    }
}

/*
 * The contract for running an RPC call with execution options, a body provider, a serializer and a
 * content type, returning the typed result.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.Network;

namespace ApiCommunication.API.Infra.Conveyor
{
    public interface IRequestConveyor
    {
        Task<T> MakeRequest<T>(RpcAddress rpc, Func<object> bodyProvider, RequestExecutionParams executionParams,
            Func<object, string> serializer, string contentType);
    }
}

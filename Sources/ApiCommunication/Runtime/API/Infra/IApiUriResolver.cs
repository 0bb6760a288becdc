/*
 * Maps an RPC address to the absolute URI it is sent to.
 */
using System;
using ApiCommunication.Network;

namespace ApiCommunication.API.Infra
{
    public interface IApiUriResolver
    {
        Uri Resolve(RpcAddress rpc);
    }
}

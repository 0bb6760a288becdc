/*
 * Supplies the timeout that the configurator applies to HTTP clients.
 */
using System;

namespace ApiCommunication.Http
{
    public interface IClientHttpSettings
    {
        TimeSpan Timeout { get; }
    }
}

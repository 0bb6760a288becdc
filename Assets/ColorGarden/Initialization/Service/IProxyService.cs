/*
 * Contract for reading proxy state and IP, and enabling or disabling it.
 */
namespace ColorGarden.Initialization.Service
{
    public interface IProxyService
    {
        bool Enabled { get; }
        string Ip { get; }
        void EnableProxy(bool enabled, string ip);
    }
}

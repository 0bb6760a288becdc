/*
 * The single entry point for running game initialization.
 */
namespace Infra.Core
{
    public interface IGameInitializer
    {
        void Run();
    }
}

// Stands in for Zenject's IInstaller, the common face of every installer kind.
namespace Zenject
{
    public interface IInstaller
    {
        void InstallBindings();
    }
}

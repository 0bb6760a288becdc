// Stands in for Zenject's MonoInstaller<TDerived>.
namespace Zenject
{
    public abstract class MonoInstaller<TDerived> : MonoInstaller
        where TDerived : MonoInstaller<TDerived>
    {
    }
}

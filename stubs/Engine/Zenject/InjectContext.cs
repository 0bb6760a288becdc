// Stands in for Zenject's InjectContext handed to FromMethod factories.
namespace Zenject
{
    public class InjectContext
    {
        public InjectContext(DiContainer container)
        {
            Container = container;
        }

        public DiContainer Container { get; }
    }
}

/*
 * Contract for objects that expose a BesierPointInput, the transform and canvas pair used as a
 * curve animation endpoint.
 */
using Infra.AtoB;

namespace Game.Scripts.UI
{
    public interface IBesierPointable
    {
        BesierPointInput Point { get; }
    }
}

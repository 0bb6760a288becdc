/*
 * Contract giving access to the concrete GameModel.
 */
using Game.Scripts.Model;

namespace Assets.Scripts
{
    public interface IGameLogicView
    {
        GameModel GameModel { get; }
    }
}

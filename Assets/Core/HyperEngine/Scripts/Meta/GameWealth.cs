/*
 * Groups the player's paid coins and block energy for saving.
 */
using System;

namespace Assets.Core.HyperEngine.Scripts.Meta
{
    [Serializable]
    public class GameWealth
    {
        public PaidCoins PaidCoins = new PaidCoins();
        public BlockEnergy BlockEnergy = new BlockEnergy();
    }
}

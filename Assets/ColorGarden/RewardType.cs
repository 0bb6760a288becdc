/*
 * The kinds of reward a store product grants: coins, energy or VIP.
 */
namespace ColorGarden
{
    public enum RewardType
    {
        Coins,
        Energy,
        Vip
    }
}

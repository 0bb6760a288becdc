/*
 * Three screen states: world view, game view and main screen.
 */
namespace Assets.Scripts
{
    public enum ScreenStates
    {
        World,
        Game,
        MainScreen
    }
}

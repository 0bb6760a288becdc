// Stand-in for the RSG promises library: the game imports the namespace but uses nothing from it.
namespace RSG
{
    public class Promise
    {
    }
}

// Stand-in for Soomla Traceback (ad monitoring SDK).
namespace Soomla.Traceback
{
    public static class SoomlaTraceback
    {
        public static void Initialize(string appKey)
        {
        }
    }
}

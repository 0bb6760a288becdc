// Stand-in for LeanTween's LeanTweenType.
public enum LeanTweenType
{
    notUsed,
    linear,
    easeOutSine,
    easeInBack
}

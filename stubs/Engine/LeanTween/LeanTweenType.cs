// Stand-in for LeanTween's LeanTweenType.
public enum LeanTweenType
{
    easeOutSine,
    easeInBack
}

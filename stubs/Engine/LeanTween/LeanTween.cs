// Stand-in for LeanTween: every tween jumps to its end value at once.
using UnityEngine;

public static class LeanTween
{
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        var position = gameObject.transform.localPosition;
        gameObject.transform.localPosition = new Vector3(to, position.y, position.z);
        return new LTDescr(to);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        var position = gameObject.transform.localPosition;
        gameObject.transform.localPosition = new Vector3(position.x, to, position.z);
        return new LTDescr(to);
    }

    public static LTDescr moveX(RectTransform rectTransform, float to, float time)
    {
        var position = rectTransform.anchoredPosition;
        rectTransform.anchoredPosition = new Vector2(to, position.y);
        return new LTDescr(to);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        gameObject.transform.localScale = to;
        return new LTDescr(to.x);
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time) => new LTDescr(to);

    /// <summary>
    /// Does nothing here, while LeanTween stops the object's running tweens.
    /// </summary>
    public static void cancel(GameObject gameObject)
    {
    }
}

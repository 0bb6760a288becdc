// Stand-in for LeanTween's LTDescr: the tween's end values are applied at once, so the settings only keep the chain going.
using System;
using UnityEngine;

public class LTDescr
{
    private readonly float _to;

    internal LTDescr(float to)
    {
        _to = to;
    }

    public LTDescr setEase(LeanTweenType easeType) => this;
    public LTDescr setEase(AnimationCurve easeCurve) => this;
    public LTDescr setEaseOutBack() => this;
    public LTDescr setEaseOutExpo() => this;
    public LTDescr setEaseInOutCubic() => this;
    public LTDescr setEaseOutCirc() => this;
    public LTDescr setEaseInCirc() => this;

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        onUpdate(_to);
        return this;
    }
}

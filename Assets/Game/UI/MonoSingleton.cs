/*
 * Base class for scene singletons. Awake stores this object as the instance and calls
 * InternalInit. OnDestroy calls InternalOnDestroy and clears the instance only if it still points
 * here, so the destruction of an older duplicate leaves a newer registration in place. Subclasses
 * that override Awake must call the base to register.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    public static T instance { get; private set; }

    protected virtual void Awake()
    {
        instance = (T)this;
        InternalInit();
    }

    private void OnDestroy()
    {
        InternalOnDestroy();
        if (instance == this)
        {
            instance = null;
        }
    }

    protected abstract void InternalInit();

    protected abstract void InternalOnDestroy();
}

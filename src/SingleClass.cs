/*
 * Lazily creates one shared T with its parameterless constructor on the first Instance access.
 * Dispose is an empty overridable hook.
 */
using System;
using UnityEngine;

public class SingleClass<T> : IDisposable where T : new()
{
    private static T mInstance;
    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new T();
            }
            return mInstance;
        }
    }

    public virtual void Dispose()
    {
    }
}

/*
 * Destroys its game object timeOut seconds after Awake, first detaching its children when asked so
 * they outlive it.
 */
using System;
using UnityEngine;
[System.Serializable]
public partial class TimedObjectDestructor : MonoBehaviour
{
    public float timeOut;
    public bool detachChildren;
    public TimedObjectDestructor()
    {
        timeOut = 1f;
    }
    public virtual void Awake()
    {
        Invoke("DestroyNow", timeOut);
    }
    public virtual void DestroyNow()
    {
        if(detachChildren)
        {
            // Detached children are unparented, so they are not destroyed along with this object.
            transform.DetachChildren();
        }
        DestroyObject(gameObject);
    }
    public virtual void Main()
    {
    }
}

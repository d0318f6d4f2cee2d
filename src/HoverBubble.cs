/*
 * Bobs the object vertically: Update moves it up or down each frame, and the direction flips after
 * about two seconds through a delayed call.
 */
using System;
using UnityEngine;
[System.Serializable]
public partial class HoverBubble : MonoBehaviour
{
    public bool floatup;
    public float speed;
    public virtual void Start()
    {
        floatup = false;
    }
    public virtual void Update()
    {
        if(floatup)
        {
            floatingup();
        }
        else
            if(!floatup)
            {
                floatingdown();
            }
    }
    public virtual void floatingup()
    {
        Vector3 position = transform.position;
        // Rises 0.1 × speed units per second; for example, speed 5 gives 0.5 units per second.
        position.y += 0.1f * Time.deltaTime * speed;
        transform.position = position;
        // Rescheduled every frame; the first call fires two seconds in, and its CancelInvoke drops
        // the queued rest.
        Invoke("floatupChangeValue", 2f);
    }
    public virtual void floatingdown()
    {
        Vector3 position = transform.position;
        position.y -= 0.1f * Time.deltaTime * speed;
        transform.position = position;
        Invoke("floatupChangeValue", 2f);
    }
    public virtual void floatupChangeValue()
    {
        CancelInvoke();
        floatup = !floatup;
    }
    public virtual void Main()
    {
    }
}

using System;
using UnityEngine;
[System.Serializable]
public partial class HoverBubble : UnityEngine.MonoBehaviour
{
    public bool floatup;
    public float speed;
    public HoverBubble():base()
    {
    }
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
        // Moves 0.1 * speed units per second; with speed 10 that is 1 unit per second.
        float num1 = transform.position.y + (0.1f * UnityEngine.Time.deltaTime * speed);
        UnityEngine.Vector3 vector1 = transform.position;
        float num2;
        vector1.y = num2 = num1;
        UnityEngine.Vector3 vector2;
        transform.position = vector2 = vector1;
        Invoke("floatupChangeValue", 2f);
    }
    public virtual void floatingdown()
    {
        float num1 = transform.position.y - (0.1f * UnityEngine.Time.deltaTime * speed);
        UnityEngine.Vector3 vector1 = transform.position;
        float num2;
        vector1.y = num2 = num1;
        UnityEngine.Vector3 vector2;
        transform.position = vector2 = vector1;
        Invoke("floatupChangeValue", 2f);
    }
    public virtual void floatupChangeValue()
    {
        // Update queues another call 2 seconds ahead every frame; the earliest one lands here, and
        // cancelling the rest restarts the 2-second window for the new direction.
        CancelInvoke();
        floatup = !floatup;
    }
    public virtual void Main()
    {
    }
}

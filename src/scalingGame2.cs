/*
 * Animates one balloon: on enable it scales up and moves to one of two launch points, chosen by
 * game2's static balloon count. Move then turns on tapping and SineMovement and sends the balloon
 * along a two-point path. The balloon destroys itself once it is past the left edge.
 */
using UnityEngine;

public class scalingGame2 : MonoBehaviour
{
    public float interval;

    public float y;

    public float x;

    public float x2;

    public bool rightOne;

    public float scalingfac;

    public float moveX;

    public float moveY;

    public float animationfinishTime = 15f;

    private void Update()
    {
        // Removes balloons that drift out of view, including correct ones that were missed.
        if (transform.localPosition.x < -2.24f)
        {
            Destroy(gameObject);
        }
    }

    private void OnEnable()
    {
        // Tapping stays off until the launch tween finishes and Move re-enables the collider.
        transform.FindChild("ballon").GetComponent<Collider2D>().enabled = false;
        iTween.ScaleTo(gameObject, iTween.Hash("x", scalingfac, "y", scalingfac, "time", interval, "oncomplete", "Move"));
        if (game2.ballonCount % 2 == 1)
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", 1.03, "y", -0.41, "time", interval));
        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", 1.48, "y", -0.45, "time", interval));
        }
    }

    private void Move()
    {
        gameObject.GetComponent<SineMovement>().enabled = true;
        transform.FindChild("ballon").GetComponent<Collider2D>().enabled = true;

        Vector3[] path = new Vector3[]
        {
            new Vector3(x2, y, gameObject.transform.position.z),
            new Vector3(x, y, gameObject.transform.position.z)};

        iTween.MoveTo(gameObject, iTween.Hash("path", path,
                                                "movetopath", true,
                                                "time", animationfinishTime, "local", true
                                                )
                        );
    }
}

/*
 * Grows a number tile to scalingfac with iTween, then moves it along a two-point local path over
 * 15 seconds. Disabling resets it to a zero-scale start position, so the next enable replays the
 * same animation.
 */
using UnityEngine;

public class scaling : MonoBehaviour
{
    public float interval;

    public TextMesh number;

    public int num;

    public float y;

    public float x;

    public bool rightOne;

    public float scalingfac;

    private void OnEnable()
    {
        this.number.text = this.num.ToString();
        // When the scale tween completes, iTween calls move on this game object.
        iTween.ScaleTo(gameObject, iTween.Hash("x", this.scalingfac, "y", this.scalingfac, "time", this.interval, "oncomplete", "move"));
    }

    private void OnDisable()
    {
        transform.localPosition = new Vector3(1.35f, -0.6f, transform.localPosition.z);
        transform.localScale = Vector3.zero;
        if (gameObject.GetComponent<iTween>() != null)
        {
            Destroy(gameObject.GetComponent<iTween>());
        }
    }

    private void move()
    {
        Vector3[] path = new Vector3[]
        {
            new Vector3(0.094f, this.y, transform.position.z),
            new Vector3(this.x, this.y, transform.position.z)};

        iTween.MoveTo(this.gameObject, iTween.Hash("path", path,
                                                "movetopath", true,
                                                "time", 15, "local", true
                                                )
                        );
    }
}

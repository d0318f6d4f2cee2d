/*
 * Gives every SpriteRenderer under this object, its own included, the img sprite when setImages is
 * called.
 */
using UnityEngine;

public class spriteFilling : MonoBehaviour
{
    public Sprite img;

    public SpriteRenderer[] childerenSprite;

    public void setImages()
    {
        this.childerenSprite = gameObject.GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < this.childerenSprite.Length; i++)
        {
            this.childerenSprite[i].sprite = this.img;
        }
    }
}

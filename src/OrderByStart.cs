/*
 * Sets sortingOrder once to minus the truncated y, so a y of 3.7 gives -3.
 */
using UnityEngine;

public class OrderByStart : MonoBehaviour
{
    SpriteRenderer sprite;

    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();

        sprite.sortingOrder = -(int)transform.position.y;
    }
}

/*
 * Each frame sets the sprite's draw order to its negated, truncated y, so sprites lower on screen
 * draw in front.
 */
using UnityEngine;

public class OrderByY : MonoBehaviour
{
    SpriteRenderer sprite;

    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        sprite.sortingOrder = -(int)transform.position.y;
    }
}

/*
 * Moves along its own right axis at vBala units per second, and is destroyed after tBala seconds
 * or on touching anything not tagged "MauserB" or "ColtB".
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float vBala = 10f;
    public float tBala;

    private void Start()
    {
        Destroy(gameObject, tBala);
    }

    void Update ()
    {
        transform.Translate(Vector2.right * vBala * Time.deltaTime);
    }

    void OnCollisionEnter2D(Collision2D other)
    {

        if (other.gameObject.tag != "MauserB" && other.gameObject.tag != "ColtB")
        {
            Destroy(gameObject);
        }
    }
}

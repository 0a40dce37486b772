/*
 * When an object tagged "player" enters, switches on the inim object and destroys this trigger, so
 * it acts once.
 */
using UnityEngine;

public class InimTrig : MonoBehaviour
{
    public GameObject inim;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other) //Spawn dos Inimigos
    {
        if (other.gameObject.tag == "player")
        {
            inim.gameObject.SetActive(true);
            Destroy(transform.gameObject);
        }
    }
}

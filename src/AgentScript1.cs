using UnityEngine;

/// <summary>
/// An enemy. It walks toward its target, loses health to the player's bullets and, after the death
/// animation, leaves GameLevel's list and is destroyed.
/// </summary>
public class AgentScript1 : MonoBehaviour
{
    public Transform target;
    public float vel;
    public int vida = 100;

    public bool death;
    public static bool isFired;
    public Animator anim;

    public float timeDeath = 5;
    public float countDeath;

    void Update()
    {
        if (vida <= 0)
        {
            if (!death)
            {
                anim.SetBool("morte", true);
                death = true;
            }

            if (countDeath <= timeDeath)
            {
                countDeath += Time.deltaTime * 5;
            }

            // The Fase counts drop only when the entry leaves GameLevel's list.
            if (countDeath > timeDeath)
            {
                FindObjectOfType<GameLevel>().listEnim.Remove(this);
                Destroy(gameObject);
            }
        }
        else if (!PauseResume.gameIsPaused)
        {
            transform.position = Vector2.MoveTowards(transform.position, target.position, vel * Time.deltaTime);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "MauserB" || other.gameObject.tag == "ColtB")
        {
            vida -= 19;
            // Hitting the Coronel is enough for the objective of Fase03.
            if (gameObject.tag == "Coronel")
            {
                isFired = true;
            }
            Destroy(other.gameObject);
        }
    }
}

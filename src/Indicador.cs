/*
 * Keeps seta turned toward a target and places its own object against bounds given by four corner
 * transforms. Each frame it picks a living enemy from GameLevel.listEnim as the target, or fim
 * once that list is empty. The target sits in the static inimigo, so every Indicador shares it.
 * The offset from player to target goes into Busola's static fields, which Busola uses to turn its
 * image and show the distance.
 */
using System.Collections.Generic;
using UnityEngine;

public class Indicador : MonoBehaviour
{
    public Transform              p00;
    public Transform              p01;
    public Transform              p11;
    public Transform              p10;
    public Transform              player;
    public Transform              tempinim;
    public Transform              fim;
    public static Transform       inimigo;

    public GameObject             seta;

    public List<AgentScript1>     inim;

    public bool death;

    void Start()
    {
        inimigo = tempinim;

        inim = FindObjectOfType<GameLevel>().listEnim;
    }

    void Update()
    {

        // The tests run in order, and each match overwrites the position set by earlier ones, so
        // the last matching test wins; if none match, the object keeps last frame's position. The
        // last four tests pin it to fixed points built from the x of p00 or p10 and the y of p10
        // or p11.
        if (inimigo.position.x > p01.position.x && inimigo.transform.position.y < p00.position.y)
        {
            transform.position = new Vector3(inimigo.position.x, p00.position.y, 0);
        }
        if (inimigo.position.x > p01.position.x && inimigo.transform.position.y > p01.position.y)
        {
            transform.position = new Vector3(inimigo.position.x, p01.position.y, 0);
        }
        if (inimigo.position.x < p01.position.x && inimigo.transform.position.y < p11.position.y)
        {
            transform.position = new Vector3(p00.position.x, inimigo.position.y, 0);
        }
        if (inimigo.position.x > p10.position.x && inimigo.transform.position.y < p11.position.y)
        {
            transform.position = new Vector3(p10.position.x, inimigo.position.y, 0);
        }
        if (inimigo.position.x > p10.position.x && inimigo.transform.position.y > p11.position.y)
        {
            transform.position = new Vector3(p10.position.x, p11.position.y, 0);
        }

        if (inimigo.position.x > p10.position.x && inimigo.transform.position.y < p10.position.y)
        {
            transform.position = new Vector3(p10.position.x, p10.position.y, 0);
        }
        if (inimigo.position.x < p00.position.x && inimigo.transform.position.y > p11.position.y)
        {
            transform.position = new Vector3(p00.position.x, p11.position.y, 0);
        }
        if (inimigo.position.x < p00.position.x && inimigo.transform.position.y < p10.position.y)
        {
            transform.position = new Vector3(p00.position.x, p10.position.y, 0);
        }

        Vector2 pos =           new Vector2(player.position.x, player.position.y);
        Vector2 posini =        new Vector2(inimigo.position.x, inimigo.position.y);
        // The signed angle from the x axis to the line from the arrow to the target.
        float   targetAngle =   Vector2.SignedAngle(Vector2.right, inimigo.transform.position - seta.transform.position);
        // Subtracting 90 turns the object's local up axis, rather than its right axis, onto the
        // target. With the target straight to the right, targetAngle is 0 and the rotation is -90.
        seta.transform.rotation = Quaternion.Euler(new Vector3(0, 0, targetAngle-90));

        // posini is taken before the loop, so every enemy is compared with where the target stood
        // at the start of the frame. Among those that qualify, the last living one in list order
        // becomes the target.
        foreach (AgentScript1 asi in inim)
        {
            Vector2 posiniT = new Vector2(asi.transform.position.x, asi.transform.position.y);

            // Only the current target and enemies closer to the player are considered, or any one
            // while death is set. A dead one hides the arrow but keeps the current target.
            if(Vector2.Distance(posini, pos) >= Vector2.Distance(posiniT, pos) || this.death)
            {
                if(asi.death == false)
                {
                    this.death = asi.death;
                    inimigo = asi.transform;
                    seta.gameObject.SetActive(true);
                }
                else
                {
                    this.death = true;
                    seta.gameObject.SetActive(false);
                }
            }
        }

        if(inim.Count == 0)
        {
            inimigo = fim.transform;
        }

        Busola.dis = inimigo.position - player.position;
        Busola.dir = Busola.dis;
    }
}

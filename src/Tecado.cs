/*
 * Runs an attack on Fire1 with a cooldown. Attacking sets the animator flag, makes the body
 * kinematic and blocks further attacks. Once FireRate seconds pass, physics and the idle animation
 * return.
 */
using UnityEngine;

public class Tecado : MonoBehaviour
{

    /// <summary>
    /// If this is left false, the first attack only becomes available one full FireRate interval
    /// after Start.
    /// </summary>
    public bool canFire;
    public float FireRate = 2;
    public float currentTimeToFire;

public Animator anim;
    Rigidbody2D Fio;

    // Start is called before the first frame update
    void Start()
    {
        Fio = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        anim.SetBool("canFire",false);
    }


    // Update is called once per frame
    void Update()
    {
        if (!canFire){
            // deltaTime is scaled, so the cooldown stops while the game is paused.
            currentTimeToFire += Time.deltaTime;
            if (currentTimeToFire > FireRate)
            {
                currentTimeToFire = 0;
                canFire = true;
                Fio.isKinematic = false;
                anim.SetBool("canFire",false);
            }
        }

        if (Input.GetButton("Fire1") && canFire)
        {
            Fio.isKinematic = true;
            anim.SetBool("canFire",true);
            canFire = false;
        }
    }
}

/*
 * Moves the player from the raw Horizontal and Vertical axes unless the game is paused or a
 * dialogue is open. It faces left by a 180 degree turn about y and drives the animator's Blend and
 * corre values. Its trigger deletes objects tagged "ColtA" or "MauserA".
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Movement : MonoBehaviour
{
    private InputAction movement;
    public float vel;
    private float pit;

    public Animator anim;

    void Start()
    {

        anim = GetComponent<Animator>();
    }

    void movePlayer(float direcao)
    {
        if (direcao == 1f)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        // Translate works in local space, so after the 180 degree turn a positive pit moves the
        // player left.
        transform.Translate(new Vector3(pit * Time.deltaTime, 0, 0));
    }

    void movePlayerV(float direcao)
    {
        transform.Translate(new Vector3(0, pit * Time.deltaTime * direcao, 0));
    }

    void Update()
    {
        if (!PauseResume.gameIsPaused && !Dialog.isDialog)
        {
            float movD = Input.GetAxisRaw("Horizontal");

            /*   Animation   */
            if (movD > 0)
            {
                // Both move calls read pit, which is set further down, so each frame moves at the
                // speed picked on the previous frame; pit is 0 on the first frame.
                movePlayer(1f);
            }
            else if (movD < 0)
            {
                movePlayer(-1f);
            }

            float movV = Input.GetAxisRaw("Vertical");

            /*   Animation   */
            if (movV > 0)
            {
                movePlayerV(1f);
                anim.SetFloat("Blend", 1f);
            }
            else if (movV < 0)
            {
                movePlayerV(-1f);
                anim.SetFloat("Blend", 0f);
            }


            pit = vel;
            if (movD != 0 && movV != 0)
            {

                // Diagonal speed is cut to 10/14 of vel, close to 1/√2: with vel 7, pit becomes 5.
                pit = 10 * pit / 14;
            }

            if (movD < 0 || movV < 0 || movD > 0 || movV > 0)
            {
                anim.SetBool("corre", true);
            }
            else
            {
                anim.SetBool("corre", false);
            }
        }

    }

    void OnTriggerEnter2D(Collider2D other) //Coleta de balas Limite
    {
        if (other.gameObject.tag == "ColtA")
        {
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "MauserA")
        {
            Destroy(other.gameObject);
        }
    }
}

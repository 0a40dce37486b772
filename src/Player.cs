/*
 * Tracks the player's health and the three shared static ammo reserves, and applies pickups and
 * bullet hits. Trigger contacts with tagged pickups add ammo or health, and collisions with
 * "MauserB" objects subtract health. Each frame, Update clamps health to 100 and mirrors it to the
 * slider. When health reaches zero, Update plays the death animation and, after a short delay,
 * hides the player and shows the death screen. A Cut press swaps Weapon for Tec; while canCut is
 * false, Update counts a cooldown that hides Tec and restores Weapon when it ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public Slider healthSlider;
    public int vida = 100;
    public static uint ValorBlTotalM;
    public static uint ValorBlTotalC;
    public static uint ValorBlTotalB;

    public GameObject Tec;

    public GameObject Weapon;

    public GameObject DScreen;

    public Animator Cut;

    public float TimeToCut;

    public bool canCut = true;
    
    public bool death;
    public Animator anim;

    public float CutRate = 4f;

    public float timeDeath = 5;
    public float countDeath;

    void Start()
    {
        // Static reserves outlive the scene, so Start puts them back to 50, 50 and 30 each time
        // the player loads.
        ValorBlTotalM = 50;
        ValorBlTotalC = 50;
        ValorBlTotalB = 30;
    }


    void Update()
    {
        if (vida > 100){
            vida = 100;
        }
        // This branch runs every frame once health is zero or less; the death flag makes sure the
        // animation bool is set only once.
        if (vida <= 0){
            if (!death){
                anim.SetBool("morte",true);
            death = true;
            }
            
            transform.GetChild(0).gameObject.SetActive(false);

            if (countDeath <= timeDeath){
                // The counter advances at five times real time, so with timeDeath 5 the player is
                // hidden after about one second.
                countDeath += Time.deltaTime *5;
            }
            

            if (countDeath>timeDeath){
            gameObject.SetActive(false);
            DScreen.gameObject.SetActive(true);
            }
        }

        healthSlider.value = vida;

        if (vida>100){
            vida = 100;
        }

        if (Input.GetButtonDown("Cut") && canCut && !PauseResume.gameIsPaused && !Dialog.isDialog){
            canCut = false;
            Tec.SetActive(true);
            Weapon.SetActive(false);
            Cut.SetBool("canFire",true);
        }

        if (!canCut){
            // The cooldown advances ten units per second, so the default CutRate of 4 ends it
            // after roughly 0.4 seconds.
            TimeToCut += Time.deltaTime * 10;
            if (TimeToCut > CutRate){
                TimeToCut = 0;
                canCut = true;
                Tec.SetActive(false);
                Weapon.SetActive(true);
                 Cut.SetBool("canFire",false);
            }
        }

        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "ColtA")
        {
            ValorBlTotalC += 42;
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "MauserA")
        {
            Destroy(other.gameObject);
            ValorBlTotalM += 18;
        }
        if (other.gameObject.tag == "BacA")
        {
            Destroy(other.gameObject);
            ValorBlTotalB += 7;
        }
        if (other.gameObject.tag == "MedKit")
        {
            Destroy(other.gameObject);
            // A medkit can push health past 100 for this frame; Update clamps it back on the next
            // frame.
            vida += 35;
        }

    }

    private void OnCollisionEnter2D(Collision2D other){
        if (other.gameObject.tag == "MauserB"){

            vida-= 19;
            Destroy(other.gameObject);
        }
    }
}

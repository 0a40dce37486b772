/*
 * Runs the player's spread gun. One press of Fire1, or a positive Fire1C axis, spawns seven
 * bullets, one at each spawn point with that point's rotation, and uses one loaded round. The
 * reserve lives in Player.ValorBlTotalB and is copied into ValorBlTotal and the UI counters every
 * frame. canFire, canReload and currentTimeToFire are static, so every Bacamarte instance shares
 * one cooldown and one reload.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Bacamarte : MonoBehaviour 
{
    public GameObject PfBullet;
    public GameObject spawnerBulletPos1;
    public GameObject spawnerBulletPos2;
    public GameObject spawnerBulletPos3;
    public GameObject spawnerBulletPos4;
    public GameObject spawnerBulletPos5;
    public GameObject spawnerBulletPos6;
    public GameObject spawnerBulletPos7;
    public GameObject MuzzleFlash;

    public int FramesToFlash;
    public float FireRate = 5f;

    public static float currentTimeToFire = 0f;
    public static bool canFire = true;

    public float timeReload;
    public static bool canReload = true;

    public uint ValorBlTotal;
    public uint ValorBalas;
    public uint ValorRetirado;

    public Slider reload;

    void Start () 
    {
        // Only an object tagged "BacamarteP" takes its reserve from Player and starts with one
        // round loaded; any other object keeps ValorBalas and ValorRetirado as set in the
        // inspector.
        if(gameObject.tag == "BacamarteP")
        {
            ValorBlTotal = Player.ValorBlTotalB; ValorBalas = 1; ValorRetirado = 0;

            reload.maxValue = timeReload;
            reload.gameObject.SetActive(false);
        }

        if(gameObject.tag == "BacamarteP")
        {
            UI.nBalas = (int)ValorBlTotal;
            UI.nBalasPente = (int)ValorBalas;
        }

	}

    void Update () 
    {
        ValorBlTotal = Player.ValorBlTotalB;
        reload.maxValue = timeReload;

        // While a reload is pending, the slider fills by one per second of game time toward
        // maxValue, which equals timeReload. It drops back to 0 once canReload is true again.
        if (!canReload)
        {
            reload.value += Time.deltaTime;
        }
        else
        {
            reload.value = 0f;
        }

        UI.nBalas = (int)ValorBlTotal;
        UI.nBalasPente = (int)ValorBalas;

        // The cooldown counts plain game seconds, so the default FireRate of 5 means five seconds
        // between shots.
        if (!canFire && canReload)
        {
            currentTimeToFire += Time.deltaTime;
   
            if(currentTimeToFire > FireRate)
            {
                currentTimeToFire = 0f;
                canFire = true;
            }
        }

        if ((Input.GetButtonDown("Fire1") || Input.GetAxisRaw("Fire1C") > 0.0f))
        {
            if (canFire && !PauseResume.gameIsPaused && !Dialog.isDialog)
            {
                // An empty press still clears canFire, so the next try waits for a full cooldown.
                if (ValorBalas == 0)
                {
                    canFire = false;
                }
                if(ValorBalas >= 1)
                {
                    canFire = false;
                    Instantiate(PfBullet, spawnerBulletPos1.transform.position, spawnerBulletPos1.transform.rotation);
                    Instantiate(PfBullet, spawnerBulletPos2.transform.position, spawnerBulletPos2.transform.rotation);
                    Instantiate(PfBullet, spawnerBulletPos3.transform.position, spawnerBulletPos3.transform.rotation);
                    Instantiate(PfBullet, spawnerBulletPos4.transform.position, spawnerBulletPos4.transform.rotation);
                    Instantiate(PfBullet, spawnerBulletPos5.transform.position, spawnerBulletPos5.transform.rotation);
                    Instantiate(PfBullet, spawnerBulletPos6.transform.position, spawnerBulletPos6.transform.rotation);
                    Instantiate(PfBullet, spawnerBulletPos7.transform.position, spawnerBulletPos7.transform.rotation);
                    StartCoroutine(DoFlash());
                    ValorRetirado++;
                    ValorBalas--;
                }
            }          
        }
        // Reloading is manual. It needs the Reload button, a non-empty reserve and at least one
        // round fired since the last reload.
        if(Input.GetButtonDown("Reload")) 
        {
            if(canReload && !PauseResume.gameIsPaused && !Dialog.isDialog && ValorBlTotal >= 1 && ValorRetirado > 0)
            {
                canReload = false;
                currentTimeToFire = 0f;
                canFire = false;
                reload.gameObject.SetActive(true);
                StartCoroutine(waiter());
            }
        }  
    }

    private void Reloading()
    {
        // Fired rounds leave the shared reserve, then one round is loaded if any remain, else
        // none. Example: a reserve of 10 with one fired becomes 9 and loads 1; a reserve of 1 with
        // one fired becomes 0 and loads 0.
        Player.ValorBlTotalB -= ValorRetirado;

        ValorRetirado = 0;

        if(Player.ValorBlTotalB < 1)
        {
            ValorBalas = Player.ValorBlTotalB;
        }
        else
        {
            ValorBalas = 1;
        }

        canFire = true;
        canReload = true;
    }

    IEnumerator waiter()
    {
        yield return new WaitForSecondsRealtime(timeReload);
        reload.gameObject.SetActive(false);
        Reloading();
    }

    IEnumerator DoFlash()
    {
        MuzzleFlash.SetActive(true);

        int framesFlashed = 0;
        while (framesFlashed < FramesToFlash)
        {
            framesFlashed++;
            yield return null;
        }

        MuzzleFlash.SetActive(false);
    }
}

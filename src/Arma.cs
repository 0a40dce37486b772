/*
 * Runs one magazine gun frame by frame. Each Update copies the reserve from Player, publishes
 * magazine and reserve to UI's static counts, advances the fire cooldown, and reads the fire and
 * reload buttons. Shots are counted in ValorRetirado. A reload waits timeReload seconds of real
 * time in a coroutine, then subtracts the counted rounds from Player's reserve and sets the
 * magazine to the smaller of six and the reserve.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// The player's Mauser and Colt. Each shot fires one bullet from a six-round magazine. The reserve
/// is read from Player by tag: "MauserP" uses ValorBlTotalM and "ColtP" uses ValorBlTotalC.
/// </summary>
public class Arma : MonoBehaviour
{
    public GameObject PfBullet;
    public GameObject spawnerBulletPos;
    public GameObject MuzzleFlash;

    public int FramesToFlash;
    public float FireRate = 5f;

    public float currentTimeToFire = 0f;
    public bool canFire = true;

    public float timeReload;
    public bool canReload = true;

    public uint ValorBlTotal;
    public uint ValorBalas;
    public uint ValorRetirado;

    public Slider reload;

    void Start()
    {
        // Start fixes the magazine at six, whatever was set before.
        ValorBalas = 6; ValorRetirado = 0;

        reload.maxValue = timeReload;
        reload.gameObject.SetActive(false);
    }

    void Update()
    {
        // Reserve ammo is copied from Player every frame, as Bacamarte does.
        if (gameObject.tag == "MauserP")
        {
            ValorBlTotal = Player.ValorBlTotalM;
        }
        else
        {
            ValorBlTotal = Player.ValorBlTotalC;
        }
        reload.maxValue = timeReload;

        // While reloading, the bar grows by the frame's time; otherwise it stays at zero.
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

        // The cooldown only runs when no reload is under way. With FireRate 0.25 and 1/60 s
        // frames, canFire returns on about the 16th frame after a shot.
        if (!canFire && canReload)
        {
            currentTimeToFire += Time.deltaTime;

            if (currentTimeToFire > FireRate)
            {
                currentTimeToFire = 0f;
                canFire = true;
            }
        }

        // The Fire1 button counts only on the frame it goes down, but a positive Fire1C axis fires
        // again each time the cooldown ends.
        if ((Input.GetButtonDown("Fire1") || Input.GetAxisRaw("Fire1C") > 0.0f))
        {
            if (canFire && !PauseResume.gameIsPaused && !Dialog.isDialog)
            {
                // On an empty magazine a trigger pull fires nothing and only restarts the
                // cooldown.
                if (ValorBalas == 0)
                {
                    canFire = false;
                }
                if (ValorBalas >= 1)
                {
                    canFire = false;
                    Instantiate(PfBullet, spawnerBulletPos.transform.position, spawnerBulletPos.transform.rotation);
                    StartCoroutine(DoFlash());
                    // Counts rounds fired since the last reload; a reload needs this above zero.
                    ValorRetirado++;
                    ValorBalas--;
                }
            }
        }
        if (Input.GetButtonDown("Reload"))
        {
            // A reload starts only when at least one round was fired and reserve ammo remains.
            if (canReload && !PauseResume.gameIsPaused && !Dialog.isDialog && ValorBlTotal >= 1 && ValorRetirado > 0)
            {
                // Cooldown is reset and frozen until Reloading sets canFire again.
                canReload = false;
                currentTimeToFire = 0f;
                canFire = false;
                reload.gameObject.SetActive(true);
                StartCoroutine(waiter());
            }
        }
    }

    /// <summary>
    /// The magazine is set, not topped up. With 1 round left, a reserve of 8 and 5 fired, the
    /// reserve becomes 3 and the magazine 3; with a reserve of 10 and 4 fired, it becomes 6 and the
    /// magazine 6.
    /// </summary>
    private void Reloading()
    {
        // The fired rounds are taken from Player's reserve.
        if (gameObject.tag == "MauserP")
        {
            Player.ValorBlTotalM -= ValorRetirado;
            ValorBlTotal = Player.ValorBlTotalM;
        }
        else
        {
            Player.ValorBlTotalC -= ValorRetirado;
            ValorBlTotal = Player.ValorBlTotalC;
        }

        ValorRetirado = 0;

        if (ValorBlTotal < 6)
        {
            ValorBalas = ValorBlTotal;
        }
        else
        {
            ValorBalas = 6;
        }

        canFire = true;
        canReload = true;
    }

    IEnumerator waiter()
    {
        // Real time is used, so a change of Time.timeScale does not lengthen the wait.
        yield return new WaitForSecondsRealtime(timeReload);
        reload.gameObject.SetActive(false);
        Reloading();
    }

    IEnumerator DoFlash()
    {
        MuzzleFlash.SetActive(true);

        int framesFlashed = 0;
        // The flash stays on for FramesToFlash frames; each yield null resumes on the next frame.
        while (framesFlashed < FramesToFlash)
        {
            framesFlashed++;
            yield return null;
        }

        MuzzleFlash.SetActive(false);
    }
}

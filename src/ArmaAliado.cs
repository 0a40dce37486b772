/*
 * Aims and fires a gun without player input. Each frame it picks a target from GameLevel's enemy
 * list and casts a ray to see whether the line of fire reaches an enemy. It fires one bullet when
 * the cooldown, sight line, range and loaded rounds allow. An empty load starts a coroutine that
 * refills up to six rounds after timeReload real seconds, and while canReload is false both firing
 * and the cooldown stand still.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmaAliado : MonoBehaviour
{
    public GameObject PfBullet;
    public GameObject spawnerBulletPos;
    public GameObject MuzzleFlash;

    public Transform inim;
    public bool death;
    public LayerMask layerMask;

    public int FramesToFlash;
    private float DistanciaParaAtirar = 16f;
    public float FireRate = 5f;

    public float currentTimeToFire = 0f;
    
    public bool canFire = true;
    public bool canRay = true;

    public float timeReload;
    public bool canReload = true;

    public uint ValorBlTotal;
    public uint ValorBalas;
    public uint ValorRetirado;

    /// <summary>
    /// Start assigns this the same List object as GameLevel.listEnim, so enemies that other scripts
    /// remove from that list disappear here too, with no copy to refresh.
    /// </summary>
    public List<AgentScript1> listInim;

    [SerializeField]AudioClip MauserF;
    [SerializeField]AudioClip MauserT;
    private GameObject tinim;
    private AudioSource MauserS;

    void Start ()
    {
        listInim = FindObjectOfType<GameLevel>().listEnim;
        MauserS = GetComponent<AudioSource>();
        tinim = GameObject.FindWithTag("inim");
        inim = tinim.transform;

        ValorBlTotal = 300; ValorBalas = 6; ValorRetirado = 0;
    }

    private void FixedUpdate()
    {
        
    }

    void Update()
    {
        // Keeps the nearest living enemy as the target. A dead target sets death, which blocks
        // firing until any living enemy is taken in its place.
        foreach (AgentScript1 asi in listInim)
        {
            float dist = Vector2.Distance(asi.transform.position, this.transform.position);
            float dist1 = Vector2.Distance(inim.transform.position, this.transform.position);
            if (asi.death)
            {
                if (asi.transform == inim) death = true;
                dist1 = 1000000f;
            }
            else if (dist < dist1 || death)
            {
                inim = asi.gameObject.transform;
                death = asi.death;
            }
        }
        Vector2 direcao = inim.transform.position - spawnerBulletPos.transform.position;
        // The first collider hit on the layers in layerMask decides whether the line of fire
        // reaches an enemy.
        RaycastHit2D info = Physics2D.Raycast(spawnerBulletPos.transform.position, direcao, Mathf.Infinity, layerMask);

        // If the ray hits nothing, canRay keeps its value from the last frame in which the ray hit
        // something.
        if (info.collider != null)
        {
            if (info.collider.gameObject.tag != "inim")
            {
                canRay = false;
            }
            else
            {
                canRay = true;
            }
        }

        // The cooldown grows by 0.17 of each frame's time, so with the default FireRate of 5 the
        // next shot waits about 5 / 0.17 ≈ 29.4 seconds of game time.
        if (!canFire && canReload)
        {
            currentTimeToFire += Time.deltaTime * 0.17f;

            if (currentTimeToFire > FireRate)
            {
                currentTimeToFire = 0f;
                canFire = true;
            }
        }

        float distT = Vector2.Distance(transform.position, inim.transform.position);

        if (canFire && canRay && !death && canReload && !PauseResume.gameIsPaused && distT < DistanciaParaAtirar)
        {
            // An empty load still clears canFire, so the empty click plays 0.42 scaled seconds
            // later and cannot repeat before a full cooldown has passed.
            if (ValorBalas == 0)
            {
                canFire = false;
                if (ValorBalas == 0)
                {
                    PlayEmptySound();
                }
            }
            if (ValorBalas >= 1)
            {
                canFire = false;
                // The bullet takes this object's rotation, not the direction to the target, so
                // where it flies depends on how this object is turned.
                Instantiate(PfBullet, spawnerBulletPos.transform.position, gameObject.transform.rotation);
                StartCoroutine(DoFlash());
                //Audio de fogo
                MauserS.clip = MauserT;
                MauserS.Play();
                // ValorBalas is at least 1 here, so every shot is followed 0.32 scaled seconds
                // later by the MauserF clip, which replaces the shot clip on the same AudioSource.
                if (ValorBalas > 0)
                {
                    PlayBoltSound();
                }
                ValorRetirado++;
                ValorBalas--;
            }
        }
        // A reload needs an empty load, a non-empty reserve and at least one round fired since the
        // last reload. Clearing canReload keeps this block from starting a second coroutine while
        // one is pending.
        if (ValorBalas == 0 && !PauseResume.gameIsPaused && canReload && ValorBlTotal >= 1 && ValorRetirado > 0)
        {
            canReload = false;
            currentTimeToFire = 0f;
            canFire = false;
            StartCoroutine(waiter());
        }
    }

    private void Reloading()
    {
        // Only objects tagged "MauserI" take fired rounds out of the reserve, and any other tag
        // refills without lowering it. Example: a reserve of 300 with six fired becomes 294 and
        // loads 6, while a reserve of 4 loads only 4.
        if(this.gameObject.tag=="MauserI")
        {
            ValorBlTotal -= ValorRetirado;

            ValorRetirado = 0;

            if (ValorBlTotal < 6)
            {
                ValorBalas = ValorBlTotal;
            }
            else
            {
                ValorBalas = 6;
            }
        }
        else
        {
            ValorRetirado = 0;

            if (ValorBlTotal < 6)
            {
                ValorBalas = ValorBlTotal;
            }
            else
            {
                ValorBalas = 6;
            }
        }

        canFire = true;
        canReload = true;
    }

    IEnumerator waiter()
    {
        // This waits in real time, so the reload length ignores Time.timeScale, unlike the scaled
        // sound delays below.
        yield return new WaitForSecondsRealtime(timeReload);
        Reloading();
    }

    /// <summary>
    /// Shows the flash for FramesToFlash rendered frames; with 0 it is hidden again within the same
    /// call.
    /// </summary>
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

    void PlayEmptySound()
    {
        StartCoroutine(PlayEmptySoundDelayed());
    }
    IEnumerator PlayEmptySoundDelayed()
    {
        yield return new WaitForSeconds(0.42f);
        MauserS.clip = MauserF;
        MauserS.Play();
    }
    void PlayBoltSound()
    {
        StartCoroutine(PlayBoltSoundDelayed());
    }
    IEnumerator PlayBoltSoundDelayed()
    {
        yield return new WaitForSeconds(0.32f);
        MauserS.clip = MauserF;
        MauserS.Play();
    }
}

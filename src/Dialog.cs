/*
 * Plays a scripted conversation when an object tagged "player" enters its trigger. The HUD is
 * hidden, and each entry of lines is typed one character per textSpeed scaled seconds. Any key
 * either finishes the current line or moves to the next, and the static isDialog flag is what
 * Movement and Bacamarte check to ignore input meanwhile. After the last line it restores the HUD,
 * shows Complete for a "FinalDial" tag, an objective text for "ObjDial" and proxDial when nextDial
 * is set, then destroys its own object.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using UnityEngine.UI;

public class Dialog : MonoBehaviour
{
    public          TextMeshProUGUI textComponent;
    public          string[]        lines;
    public          float           textSpeed;
    public          GameObject      Dialogo;
    public          GameObject      HUD;
    public          GameObject      Pause;
    public          GameObject      Complete; //Tela de fim de fase

    public          GameObject      icon;
    public          GameObject      nome;
    public          GameObject      proxDial;
    public          Text            Obje;

    private int     index;
    public static bool    isDialog = false;
    public bool     nextDial = false;

    void Start()
    {
        icon.gameObject.SetActive(true);
        nome.gameObject.SetActive(true);
    }

    void Update()
    {
        if (Input.anyKeyDown && isDialog)
        {
            // A fully typed line is recognized by the text matching lines[index]. Until then, a
            // key stops the typing coroutine and shows the whole line at once.
            if (textComponent.text == lines[index])
            {
                NextLine();
            }
            else
            {
                StopAllCoroutines();
                textComponent.text = lines[index];
            }
        }
    }

    void StartDialogue()
    {
        // lines needs at least one entry, since lines[0] is read at once.
        index = 0;
        StartCoroutine(TypeLine());
    }

    IEnumerator TypeLine()
    {
        foreach (char c in lines[index].ToCharArray())
        {
            textComponent.text += c;
            yield return new WaitForSeconds(textSpeed);
        }
    }

    void NextLine()
    {
        if (index < lines.Length - 1)
        {
            index++;
            textComponent.text = string.Empty;
            StartCoroutine(TypeLine());
        }
        else
        {
            icon.gameObject.SetActive(false);
            nome.gameObject.SetActive(false);
            isDialog = false;
            HUD.SetActive(true);
            Dialogo.gameObject.SetActive(false);

            if(gameObject.tag == "FinalDial")
            {
                Complete.gameObject.SetActive(true);
            }

            if(gameObject.tag == "ObjDial")
            {
                Obje.gameObject.SetActive(true);
                Obje.text = "Vá até o ataque a canudos à direita";
            }

            if(nextDial){
                proxDial.gameObject.SetActive(true);
            }

            // Destroying the object removes the trigger, so the same conversation cannot start
            // again.
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "player")
        {
            isDialog = true;
            HUD.SetActive(false);
            Complete.gameObject.SetActive(false);
            Dialogo.gameObject.SetActive(true);
            textComponent.text = string.Empty;
            StartDialogue();
        }
    }
}

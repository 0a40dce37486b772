/*
 * Tracks the enemies left in GameLevel.listEnim and shows the dialogue object once when none
 * remain. The objective text with the count appears only after the player enters this trigger, and
 * from then on it is rewritten every frame. Start also clears AgentScript1.isFired, which DeadLine
 * watches.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fase03 : MonoBehaviour
{
    [SerializeField]
    public  int CountInim;
    public static int TCountInim;

    public  GameObject Dialog;
    public  Text       Obje;

    public  bool   canAtv = true;

    public bool canText=false;

    void Start()
    {
        AgentScript1.isFired =false;
        Dialog.gameObject.SetActive(false);
        TCountInim = CountInim;
    }

    void Update()
    {
        CountInim = FindObjectOfType<GameLevel>().listEnim.Count;

        if (CountInim == 0 && canAtv)
        {
            Dialog.gameObject.SetActive(true);
            canAtv = false;
        }

        if(canText)
        {
            Obje.text = "Derrote a incursão contra canudos ou atire no coronel Moreira César, restam " + CountInim.ToString() + " inimigos";
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "player")
        {
            canText = true;
        }
    }
}

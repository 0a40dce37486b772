/*
 * Each frame reads how many enemies remain in GameLevel.listEnim and writes that count into the
 * objective text. When the count reaches zero, the dialogue object is shown and the objective
 * changes, only once, because canAtv is then cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fase02 : MonoBehaviour
{
    [SerializeField]
    public  int CountInim;
    public static int TCountInim;

    public  GameObject Dialog;
    public  GameObject barricada;
    public  Text       Obje;

    public  bool canAtv = true;

    void Start()
    {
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
            Obje.text = "Vá para o ponto final da fase";
        }
        
        if(CountInim > 0)
        {
            Obje.text = "Derrote as esquadras contra canudos, restam " + CountInim.ToString() + " inimigos";
        }
    }

}

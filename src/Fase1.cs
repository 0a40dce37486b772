/*
 * Copies the remaining enemy count from GameLevel.listEnim into both CountInim and the static
 * TCountInim every frame. On the first frame it reads zero, it changes the objective text and
 * shows the dialogue object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fase1 : MonoBehaviour
{
    [SerializeField]
    public  int CountInim;
    public static int TCountInim;
    public Text   obje;
    public  GameObject Dialog;

    public  bool   canAtv = true;

    void Start()
    {
        Dialog.gameObject.SetActive(false);
        TCountInim = CountInim;
    }

    void Update()
    {
        CountInim = FindObjectOfType<GameLevel>().listEnim.Count;
        TCountInim = CountInim;

        if (CountInim == 0 && canAtv)
        {
            obje.text="Vá para o ponto final da fase";
            Dialog.gameObject.SetActive(true);
            canAtv = false;
        }
    }

}

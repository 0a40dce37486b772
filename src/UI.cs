/*
 * Each frame copies the static ammo counts into their text fields and, on the object tagged
 * "Fase1", writes the kill objective. It also shows only the icon that matches the selected weapon
 * index: 0 is Mauser, 1 is Colt and 2 is Bacamarte. Any other index leaves the icons as they were.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI : MonoBehaviour
{

    public static int nBalas;
    public Text nBalasUI;

    public static int nBalasPente;

    public Text nBalasUIPente;

    public Text objetivo;

    public GameObject Colt;
    public GameObject Mauser;
    public GameObject Bacamarte;

    // Update is called once per frame
    void Update()
    {
        nBalasUI.text = nBalas.ToString();
        nBalasUIPente.text = nBalasPente.ToString();


        // The objective text is rebuilt every frame from Fase1's static TCountInim, so it follows
        // the remaining count without any events.
        if(gameObject.tag == "Fase1"){
            objetivo.text = "Mate " + Fase1.TCountInim.ToString() + " inimigos";
        }

        if (WeapoSwitching.selectedWeapon == 0)
        {
            Mauser.gameObject.SetActive(true);
            Colt.gameObject.SetActive(false);
            Bacamarte.gameObject.SetActive(false);
        }
        if (WeapoSwitching.selectedWeapon == 1)
        {
            Mauser.gameObject.SetActive(false);
            Colt.gameObject.SetActive(true);
            Bacamarte.gameObject.SetActive(false);
        }
        if (WeapoSwitching.selectedWeapon == 2)
        {
            Mauser.gameObject.SetActive(false);
            Colt.gameObject.SetActive(false);
            Bacamarte.gameObject.SetActive(true);
        }
    }
}

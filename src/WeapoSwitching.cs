/*
 * Cycles the selected weapon with the scroll wheel or the Switch button and activates only the
 * matching entry in armas. The index is static so other scripts, such as the UI icons, can read
 * it. It wraps at the ends using this object's child count. SelectWeapon runs only when the index
 * changes and resets the new weapon's fire and reload state.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeapoSwitching : MonoBehaviour
{

    public static int selectedWeapon = 0;

    public List<Arma> armas;

    void Start(){
        SelectWeapon();
    }

    void OnEnable(){
        SelectWeapon();
    }

    // Update is called once per frame
    void Update()
    {
        // Saving the previous index lets SelectWeapon run only on frames where the index actually
        // changed.
        int previousSelectedWeapon = selectedWeapon;

        //Verificar se o mouse swap foi para frente
        if (Input.GetAxis("Mouse ScrollWheel") > 0f && (!PauseResume.gameIsPaused && !Dialog.isDialog))
        {
            // Forward scrolling wraps past the last child; with three children, index 2 goes back
            // to 0.
            if (selectedWeapon >= transform.childCount - 1)
            {
                selectedWeapon = 0;
            }
            else
            {
                selectedWeapon++;
            }
        }

        //Verificar se o mouse swap foi para trás
        if ((Input.GetAxis("Mouse ScrollWheel") < 0f || Input.GetButtonDown("Switch")) && (!PauseResume.gameIsPaused && !Dialog.isDialog ))
        {
            // Backward switching wraps from 0 to the last child, which is 2 when there are three
            // children.
            if (selectedWeapon <= 0)
            {
                selectedWeapon = transform.childCount - 1;
            }
            else
            {
                selectedWeapon--;
            }
        }

        if (previousSelectedWeapon != selectedWeapon)
        {
            SelectWeapon();
        }

    }

    void SelectWeapon()
    {
        int i = 0;
        // The counter pairs list order with the index, so armas must be in the same order and
        // count as the children used for wrapping.
        foreach (Arma arma in armas)
        {
            if (i == selectedWeapon)
            {
                arma.gameObject.SetActive(true);
                // The newly chosen weapon starts unable to fire, with its timer zeroed and
                // reloading allowed.
                arma.canFire = false;
                arma.currentTimeToFire = 0;
                arma.canReload = true;
                if (i == 2)
                {
                    Bacamarte.canFire = false;
                    Bacamarte.currentTimeToFire = 0;
                    Bacamarte.canReload = true;
                }
            }  
            else
                arma.gameObject.SetActive(false);
        
            i++;
        }
    }
}

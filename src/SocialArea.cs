/*
 * Hides the HUD and the weapon while an object tagged "player" stays inside this trigger, and
 * restores them when it leaves; canTrig mirrors whether the player is inside.
 */
using UnityEngine;

public class SocialArea : MonoBehaviour
{
    public GameObject Hud, weapon;

    public bool canTrig;

    /// <summary>
    /// Stay fires on every physics step, so the hide is reapplied for as long as the player remains
    /// inside.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "player")
        {
            Hud.gameObject.SetActive(false);
            weapon.gameObject.SetActive(false);
            canTrig = true;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "player")
        {
            Hud.gameObject.SetActive(true);
            weapon.gameObject.SetActive(true);
            canTrig = false;
        }
    }
}

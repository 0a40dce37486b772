/*
 * Whenever this object's renderer is off-screen, shows an indicator where the line toward the
 * target first hits a collider on layerMask, and hides it again once the renderer is visible.
 */
using UnityEngine;

public class Pointer : MonoBehaviour
{
    public GameObject Indicator, Target;
    public LayerMask layerMask;

    Renderer rd;

    private void Start()
    {
        rd = GetComponent<Renderer>();
    }

    void Update()
    {
        // isVisible is true if any camera renders the object, and in the editor the scene view
        // counts as a camera.
        if (!rd.isVisible){
            if (!Indicator.activeSelf){
                Indicator.SetActive(true);
            }

            //Direction between player/npc and Target
        Vector2 dir = Target.transform.position - transform.position;

        
        // The ray is infinite; if nothing on layerMask is hit, the indicator keeps its last
        // position.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, dir, Mathf.Infinity, layerMask);

        //Check if the raycast hit something and move the indicator to the impact point
            if (hit.collider != null){
                Indicator.transform.position = hit.point;
            }
            return;
        }
        
        //Se chegar aqui, desativa o indicator se não foi ativado por outro NPC/Player
        if (Indicator.activeSelf){
            Indicator.SetActive(false);
        }
        
    }
}

using UnityEngine;
using System.Collections.Generic;

public class DeadLine : MonoBehaviour
{
    public GameObject   Coronel;
    public GameObject   Dial;
    public GameObject   newtarget;

    public List<AgentScript1> listInim;

    public bool  canAtv = true;

    void Start()
    {
        listInim = FindObjectOfType<GameLevel>().listEnim;
    }

    void Update()
    {
        // Shows the dialog only once, on the first frame when AgentScript1.isFired is true.
        if(AgentScript1.isFired && canAtv )
        {          
            Dial.gameObject.SetActive(true);
            canAtv = false;
        }
    }

    /// <summary>
    /// Enemies and the Coronel that reach this trigger are destroyed.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)//Limite de distancia dos inimigos, para nao serem infinitos
    {
        if (other.gameObject.tag == "inim" || other.gameObject.tag == "Coronel")
        {
            // Its entry leaves GameLevel.listEnim too, so the level counts still reach zero.
            listInim.Remove(other.GetComponent<AgentScript1>());
            Destroy(other.gameObject);
        }
    }
}

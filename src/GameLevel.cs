/*
 * Holds the scene's enemy and ally lists, filled in Start. Other scripts keep references to
 * listEnim itself, so removals they make shrink the counts the level scripts read.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLevel : MonoBehaviour
{
    public List<AgentScript1> listEnim;
    public List<Aliado>       listIa;

    void Start()
    {

        // FindObjectsOfType skips inactive objects, so enemies switched on later are not added
        // here.
        foreach(AgentScript1 e in FindObjectsOfType<AgentScript1>())
        {
            listEnim.Add(e);
        }
        foreach(Aliado i in FindObjectsOfType<Aliado>())
        {
            listIa.Add(i);
        }
    }

    void update()
    {
        /*Dando um update na lista para nao haver indisponibilidade, por causa dos respawns*/ 
        foreach (AgentScript1 e in FindObjectsOfType<AgentScript1>())
        {
            listEnim.Add(e);
        }
        foreach (Aliado i in FindObjectsOfType<Aliado>())
        {
            listIa.Add(i);
        }
    }
}

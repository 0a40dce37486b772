using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

public class Busola : MonoBehaviour
{
    public Image       Bussola;
    public Text        Metros;
    public Transform   player;
    public Transform   inimigo;

    public static    Vector2 dir;
    public static    Vector2 dis;
    
    public List<AgentScript1> Inimigos;
  
    void Start()
    {
        
    }

    void Update()
    {
        // dir and dis are static and set by Indicador. This only turns the image in its plane
        // toward dir and shows the distance as a whole number.
        Bussola.rectTransform.transform.rotation = Quaternion.Euler(0, 0, Vector2.SignedAngle(Vector2.up, dir));
        // For example, a dis of (12.4, 3.6) is shown as "(12, 4)M".
        Metros.text = dis.ToString("N0") + "M";
    }
}

/*
 * Start wires three buttons to fixed fullscreen resolutions; each click calls Screen.SetResolution
 * with its own size.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Audio;



public class VideoConfig : MonoBehaviour
{
    public Button res1, res2, res3;

    private void Res1(){
        Screen.SetResolution(800, 600, true);
    }

    private void Res2(){
        Screen.SetResolution(1280, 720, true);
    }

    private void Res3(){
        Screen.SetResolution(1920, 1080, true);
    }

    void Start()
    {
        // The listeners are added in code, so these buttons need no OnClick entries in the
        // inspector.
        res1.onClick.AddListener(Res1);    
        res2.onClick.AddListener(Res2);
        res3.onClick.AddListener(Res3);
    }
}

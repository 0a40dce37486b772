using UnityEngine;
using UnityEngine.UI;

public class ConfigMenu : MonoBehaviour
{
    public Button   Cred;
    public Button   Sound;
    public Button   Video;

    public GameObject   VideoP;
    public GameObject   CredP;
    public GameObject   SoundP;

    void Start()
    {
        VideoP.gameObject.SetActive(true);
        SoundP.gameObject.SetActive(false);
        CredP.gameObject.SetActive(false);
    }

    /// <summary>
    /// AddListener runs every frame, so each click calls the handler once for every frame since
    /// Start. The handlers only toggle panels, so repeated calls give the same result.
    /// </summary>
    void Update()
    {
        Video.onClick.AddListener(VideoButton);
        Sound.onClick.AddListener(SoundButton);
        Cred.onClick.AddListener(CredButton);
    }

    /// <summary>
    /// Only one of the three settings panels is active at a time. Video is the default.
    /// </summary>
    void VideoButton()
    {
        VideoP.gameObject.SetActive(true);
        SoundP.gameObject.SetActive(false);
        CredP.gameObject.SetActive(false);
    }

    void SoundButton()
    {
        VideoP.gameObject.SetActive(false);
        SoundP.gameObject.SetActive(true);
        CredP.gameObject.SetActive(false);
    }

    void CredButton()
    {
        VideoP.gameObject.SetActive(false);
        SoundP.gameObject.SetActive(false);
        CredP.gameObject.SetActive(true);
    }
}

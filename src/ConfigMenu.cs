/*
 * Switches among three settings panels so that exactly one is shown. Start opens the video panel,
 * and each button shows its own panel and hides the other two.
 */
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

        Video.onClick.AddListener(VideoButton);
        Sound.onClick.AddListener(SoundButton);
        Cred.onClick.AddListener(CredButton);
    }

    void Update()
    {
    }

    /// <summary>
    /// Each handler sets all three panels, so the result does not depend on which panel was open
    /// before.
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

/*
 * When its object starts, hides the HUD, pause and dialogue panels and sets the shared pause flag,
 * which the guns, movement and cursor tracking check. Reset reloads the current scene by build
 * index, and Next loads the scene named in nomeDaCena.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CompleteFase : MonoBehaviour
{
    public string   nomeDaCena;

    public Button   Reset;
    public Button   Next; // Proxima Fase

    public GameObject   HUD;
    public GameObject   Pause;
    public GameObject   Dialog;

    void Start()
    {
        HUD.gameObject.SetActive(false);
        Pause.gameObject.SetActive(false);
        Dialog.gameObject.SetActive(false);

        PauseResume.gameIsPaused = true;

        Reset.onClick.AddListener(onReset);
        Next.onClick.AddListener(onNext);
    }

    void Update()
    {
        
    }

    void onReset()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    void onNext()
    {
        SceneManager.LoadScene(nomeDaCena);
    }
}

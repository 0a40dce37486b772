/*
 * Pause toggles play between running and paused by freezing time and audio and swapping the HUD
 * for the pause menu. The static flag is public so other scripts can read it and block input while
 * paused. Start resets the flag and the time scale, so each scene begins unpaused.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseResume : MonoBehaviour
{
    [SerializeField]
    public static bool gameIsPaused;
    public GameObject HUD;
    public GameObject PauseMenu;

    public Button Resume;

    public Button Sair;

    // Start is called before the first frame update
    void Start()
    {
        // Static values persist across scene loads, so the flag has to be cleared here together
        // with timeScale.
        gameIsPaused = false;
        Time.timeScale = 1f;
        AudioListener.pause = false;
        HUD.gameObject.SetActive(true);
        PauseMenu.gameObject.SetActive(false);

    }

  
    public void gameResume()
    {
        gameIsPaused = !gameIsPaused;

        if (gameIsPaused == true)
        {
            // A time scale of zero stops physics and deltaTime-driven timers, but Update keeps
            // running, which is why pressing Pause again can resume play.
            Time.timeScale = 0f;
            AudioListener.pause = true;
            HUD.gameObject.SetActive(false);
            PauseMenu.gameObject.SetActive(true);
        }
        else if (gameIsPaused == false)
        {
            Time.timeScale = 1f;
            AudioListener.pause = false;
            HUD.gameObject.SetActive(true);
            PauseMenu.gameObject.SetActive(false);
            // Only the resume branch changes the cursor; pausing leaves its visibility as it was.
            Cursor.visible = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Pause"))
        {
            gameResume();
        }
    }
}

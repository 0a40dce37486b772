/*
 * Button handlers: ChangeS loads the scene named in nomeDaCena, and Sair quits the application.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public string nomeDaCena;

    public void ChangeS()
    {
        SceneManager.LoadScene(nomeDaCena);
    }

    public void Sair() 
    {
        Application.Quit();
    }
}

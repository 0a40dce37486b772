/*
 * Sets cursorTexture as the cursor image, with its hotspot at the top-left, and keeps the cursor
 * hidden while play runs. It then moves this object to the mouse's world position, just inside the
 * camera's near plane. While paused it shows the cursor and stops following.
 */
using UnityEngine;

public class MouseAim : MonoBehaviour
{
    public Texture2D cursorTexture;

    void Start()
    {
        Cursor.SetCursor(cursorTexture, Vector2.zero, CursorMode.Auto);

        Cursor.visible = false;
    }

    void Update()
    {
        Cursor.visible = false;

        if (!PauseResume.gameIsPaused)
        {
          
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePos.z = Camera.main.transform.position.z + Camera.main.nearClipPlane;
            transform.position = mousePos;
        }
        else
        {
            Cursor.visible = true;
        }
    }
}

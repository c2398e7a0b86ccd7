using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level-select screen: pans the map under the pointer and starts the chosen level.
/// </summary>
public class LevelController : MonoBehaviour
{
    // world point under the pointer when pressed
    private Vector3 m_mousePos;

    public void setMousePos()
    {
        m_mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    // move the camera so the pressed point stays under the pointer
    public void dragMouse()
    {
        Camera.main.transform.position += m_mousePos - Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    // a level button
    public void selectLevel(int level)
    {
        AudioManager.instance.clickButton();
        GameManager.instance.selectedLevel = level;
        SceneManager.LoadScene("game");
    }
}

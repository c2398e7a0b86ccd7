using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;

    // set reference before any Start
    private void Awake()
    {
        instance = this;
    }

    // the level starts the game music
    private void Start()
    {
        AudioManager.instance.playGame();
    }

    // put the camera over the player at once
    public void setInstantCamera()
    {
        Transform cam = Camera.main.transform;
        cam.position = new Vector3(transform.position.x, transform.position.y, cam.position.z);
    }
}

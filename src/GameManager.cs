using UnityEngine;

/// <summary>
/// Single instance kept alive across scene loads, holding the mode, the score and the maps.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    // -1 means no score to show
    public int score = -1;
    public bool isSurvival;
    public int selectedLevel = 1;
    public string survivalString;

    // set in Awake, so the reference exists before any Start
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            survivalString = readMap("survival");
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // map of the selected level
    public string getLevelString()
    {
        return readMap("level" + selectedLevel);
    }

    // a map file from Resources, without its line breaks
    private string readMap(string name)
    {
        return Resources.Load<TextAsset>(name).text.Replace("\r", "").Replace("\n", "");
    }
}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ConnectManager : MonoBehaviour
{
    public InputField input;

    public Button btnConnect, btnmain;

    public Text msgText;

    public Text name1Txt, name2Txt;

    public GameObject player1, player2;


    // Start is called before the first frame update
    void Start()
    {
        player1.SetActive(false);
        player2.SetActive(false);
        // take previously username
        if (PlayerPrefs.GetString("PlayerName", string.Empty) != string.Empty)
        {
            input.text = PlayerPrefs.GetString("PlayerName", string.Empty);
        }
    }

    public void onConnect()
    {
        // play audio
        AudioManager.instance.clickButton();

        // disable button and input
        input.enabled = false;
        btnConnect.interactable = false;
        btnmain.gameObject.SetActive(false);

        // get username data
        if (input.text != string.Empty)
        {
            PlayerPrefs.SetString("PlayerName", input.text);
        }

        // start connection
        ServerManager.instance.onConnect(input.text);
        ServerManager.instance.endGame = false;
        // set text
        msgText.text = "Connecting...";
    }

    internal void setText(string _text)
    {
        msgText.text = _text;
    }

    internal void doneJoinRoom()
    {
        // if master client (host), name1 = 1st player name
        if (PhotonNetwork.playerList[0].isMasterClient)
        {
            name1Txt.text = PhotonNetwork.playerList[0].name;
            name2Txt.text = PhotonNetwork.playerList[1].name;
        }
        else
        {
            name1Txt.text = PhotonNetwork.playerList[1].name;
            name2Txt.text = PhotonNetwork.playerList[0].name;
        }

        name1Txt.gameObject.SetActive(true);
        name2Txt.gameObject.SetActive(true);
        player1.SetActive(true);
        player2.SetActive(true);
        // notify finish joining
        msgText.text = "Game start";
        input.gameObject.SetActive(false);
        btnConnect.gameObject.SetActive(false);
        btnmain.gameObject.SetActive(false);
        // start game after 3 seconds
        Invoke("startGame", 3);
    }

    void startGame()
    {
        // load the game
        SceneManager.LoadScene("multigame");
    }
    
    public void goToMenu()
    {
        // play audio
        AudioManager.instance.clickButton();
        // load main menu
        SceneManager.LoadScene("menu");
    }
}

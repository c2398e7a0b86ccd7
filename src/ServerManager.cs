using UnityEngine;

/// <summary>
/// Connects to Photon, finds a two-player room and reports to the connect screen.
/// </summary>
public class ServerManager : MonoBehaviour
{
    public static ServerManager instance;
    // the connect screen
    public ConnectManager connectManager;
    public bool endGame;

    private void Awake()
    {
        instance = this;
    }

    // set the player's name and connect
    public void onConnect(string name)
    {
        PhotonNetwork.playerName = name;
        PhotonNetwork.ConnectUsingSettings("1.0");
    }

    // Photon callbacks
    private void OnConnectedToMaster()
    {
        connectManager.setText("Finding a room...");
        PhotonNetwork.JoinRandomRoom();
    }

    // no open room, create one for 2 players
    private void OnPhotonRandomJoinFailed()
    {
        PhotonNetwork.CreateRoom(null, new RoomOptions() { MaxPlayers = 2 }, null);
    }

    private void OnJoinedRoom()
    {
        if (PhotonNetwork.playerList.Length == 2)
            connectManager.doneJoinRoom();
        else
            connectManager.setText("Waiting for another player...");
    }

    private void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        connectManager.doneJoinRoom();
    }
}

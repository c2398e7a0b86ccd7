// Stand-in for the game's network server (Photon's classic PUN API): this device's player and one room,
// kept in this process; join() stands for the other device.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PhotonPlayer
{
	public string name;
	public bool isMasterClient;
}

public class RoomOptions
{
	public byte MaxPlayers;
}

public class TypedLobby { }

public static class PhotonNetwork
{
	public static PhotonPlayer player = new PhotonPlayer();
	// prefabs by name, as host/ registers them
	public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	// the other players in our room, in the order they joined
	static List<PhotonPlayer> others = new List<PhotonPlayer>();
	static RoomOptions room;
	// another device waiting in an open room
	static PhotonPlayer waiting;

	public static string playerName { get => player.name; set => player.name = value; }

	// the local player first
	public static PhotonPlayer[] playerList => new[] { player }.Concat(others).ToArray();

	public static void Disconnect()
	{
		room = null;
		others.Clear();
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		Disconnect();
		callback("OnConnectedToMaster");
		return true;
	}

	public static bool JoinRandomRoom()
	{
		if (waiting == null)
		{
			callback("OnPhotonRandomJoinFailed");
			return false;
		}
		room = new RoomOptions { MaxPlayers = 2 };
		others.Add(waiting);
		waiting = null;
		player.isMasterClient = false;
		callback("OnJoinedRoom");
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		room = roomOptions;
		player.isMasterClient = true;
		callback("OnJoinedRoom");
		return true;
	}

	// a player of another device joins our room, or, while we are in none, waits in an open one as its master
	public static void join(string name)
	{
		PhotonPlayer other = new PhotonPlayer { name = name, isMasterClient = room == null };
		if (room == null)
			waiting = other;
		else if (others.Count + 1 < room.MaxPlayers)
		{
			others.Add(other);
			callback("OnPhotonPlayerConnected", other);
		}
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		GameObject obj = Object.Instantiate(prefabs[prefabName]);
		obj.transform.position = position;
		return obj;
	}

	// reaches the scene's scripts by method name on a later frame, as from the network
	static void callback(string method, params object[] args) => Engine.later(0, () => Engine.broadcast(method, args));
}

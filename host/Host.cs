// Plays the engine's part: builds each scene's objects as the scene files would (art is a blank named
// object), runs frames and takes the player's typed actions, a frame after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main()
	{
		start();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			try { run(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.GetBaseException().Message); }
		}
	}

	// a new engine at the menu, not connected
	public static void start()
	{
		PhotonNetwork.Disconnect();
		Engine.build = build;
		Engine.load("menu", true);
		Engine.frame();
	}

	public static void run(string line)
	{
		string[] w = line.Trim().Split(' ', 2);
		string rest = w.Length > 1 ? w[1] : "";
		switch (w[0])
		{
			case "show": show(); break;
			case "type": Engine.all<InputField>().First().text = rest; break;
			case "join": PhotonNetwork.join(rest); break;
			case "wait":
				for (double end = Engine.time + double.Parse(rest); Engine.time < end;) Engine.frame();
				return;
			case "drag":
				float[] p = rest.Split(' ').Select(float.Parse).ToArray();
				GameObject map = GameObject.Find("Map");
				Engine.mouse(map, "OnMouseDown", new Vector3(p[0], p[1], 0));
				Engine.mouse(map, "OnMouseDrag", new Vector3(p[2], p[3], 0));
				break;
			default:
				// Component.method [number], as a button's On Click
				string[] cm = w[0].Split('.');
				MonoBehaviour b = Engine.all<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == cm[0]) ?? throw new Exception("no " + cm[0] + " in scene " + Engine.scene);
				b.GetType().GetMethod(cm[1]).Invoke(b, rest == "" ? null : new object[] { int.Parse(rest) });
				break;
		}
		Engine.frame();
	}

	static void show()
	{
		Console.WriteLine("scene " + Engine.scene);
		foreach (IGrouping<string, GameObject> n in Engine.objects.GroupBy(g => g.name))
		{
			int on = n.Count(g => g.activeInHierarchy);
			Console.WriteLine($"{n.Key}: {on} active, {n.Count() - on} hidden" + (n.Count() == 1 ? " at " + n.First().transform.position : ""));
		}
		foreach (Text t in Engine.all<Text>()) Console.WriteLine($"text {t.gameObject.name}: {t.text}");
		foreach (InputField f in Engine.all<InputField>()) Console.WriteLine($"field {f.gameObject.name}: {f.text}");
	}

	static void build(string scene)
	{
		if (scene == "leaderboard" || scene == "howto") return;
		add<Camera>("Camera").transform.position = new Vector3(0, 0, -10);
		switch (scene)
		{
			case "menu":
				AudioManager audio = add<AudioManager>("AudioManager");
				audio.source = audio.gameObject.AddComponent<AudioSource>();
				foreach (string clip in "bg1 bg2 click win lose thrower hit hitShield".Split(' '))
					typeof(AudioManager).GetField(clip).SetValue(audio, new AudioClip { name = clip });
				audio.source.clip = audio.bg1;
				audio.source.Play();
				add<GameManager>("GameManager");
				add<MenuController>("MenuController").score = add<Text>("Score");
				break;
			case "survival":
			case "game":
				PlayerController player = add<PlayerController>("Player");
				level(add<ObstacleCreator>("ObstacleCreator")).playerObj = player;
				break;
			case "levelselect":
				add<LevelController>("LevelController");
				add<MapController>("Map");
				break;
			case "multiconnect":
				ConnectManager c = add<ConnectManager>("ConnectManager");
				c.input = add<InputField>("Input");
				c.btnConnect = add<Button>("Connect");
				c.btnmain = add<Button>("Back");
				c.msgText = add<Text>("Message");
				c.name1Txt = add<Text>("Name1");
				c.name2Txt = add<Text>("Name2");
				c.name1Txt.gameObject.SetActive(false);
				c.name2Txt.gameObject.SetActive(false);
				c.player1 = new GameObject("Player1");
				c.player2 = new GameObject("Player2");
				add<ServerManager>("ServerManager").connectManager = c;
				break;
			case "multigame":
				PhotonNetwork.prefabs["PlayerMulti"] = Engine.prefab(add<PlayerControllerMultiplayer>("PlayerMulti").gameObject);
				ObstacleCreatorMultiplayer m = level(add<ObstacleCreatorMultiplayer>("ObstacleCreatorMultiplayer"));
				m.isSurvival = true;
				m.name1 = add<Text>("Name1");
				m.name2 = add<Text>("Name2");
				m.scr = new GameObject("Screen");
				break;
		}
	}

	// the floor and the prefabs that both level builders take
	static T level<T>(T creator)
	{
		void set(string field, object value) => typeof(T).GetField(field).SetValue(creator, value);
		set("parentFloor", new GameObject("Floor").transform);
		set("rockPrefab", prefabs("Rock", 2));
		set("waterPrefab", prefabs("Water", 2));
		set("lavaPrefab", prefabs("Lava", 1));
		set("groundPrefab", prefabs("Ground", 2));
		GameObject end = new GameObject("End");
		EndTile tile = end.AddComponent<EndTile>();
		tile.houses = new[] { child(end, "House"), child(end, "House"), child(end, "House"), child(end, "House") };
		tile.hole = child(end, "Hole");
		tile.portal = child(end, "Portal");
		tile.self = new[] { child(end, "Sprite").AddComponent<SpriteRenderer>() };
		set("endPrefab", new[] { Engine.prefab(end), Engine.prefab(new GameObject("EndBase")) });
		set("playerMapPrefab", Engine.prefab(new GameObject("PlayerMap")));
		return creator;
	}

	static GameObject[] prefabs(string name, int count) =>
		Enumerable.Range(0, count).Select(i => Engine.prefab(new GameObject(name + i))).ToArray();

	static GameObject child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent.transform;
		return g;
	}

	static T add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();
}

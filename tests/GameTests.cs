using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test starts the game at the menu, with the scenes as host/ builds them.
public class GameTests
{
	public GameTests()
	{
		File.Delete(PlayerPrefs.path);
		Host.start();
	}

	static void run(params string[] lines) => lines.ToList().ForEach(Host.run);
	static int active(string name) => Engine.objects.Count(g => g.name == name && g.activeInHierarchy);
	static string text(string name) => GameObject.Find(name).GetComponent<Text>().text;
	static GameObject tile(string name, float x, float y) =>
		Engine.objects.Single(g => g.name == name && g.transform.position.x == x && g.transform.position.y == y);

	[Fact]
	public void musicKeepsOneManagerAndSwitchesClips()
	{
		AudioManager audio = AudioManager.instance;
		run("MenuController.gotoSurvival");
		Assert.Equal("bg2", audio.source.clip.name);
		SceneManager.LoadScene("menu");
		Engine.frame();
		Assert.Same(audio, AudioManager.instance);
		Assert.Equal(1, active("AudioManager"));
		Assert.Equal("bg1", audio.source.clip.name);
		audio.winG();
		Assert.False(audio.source.isPlaying);
	}

	[Fact]
	public void menuShowsScoreAndButtonsLoadTheirScenes()
	{
		Assert.Null(GameObject.Find("Score"));
		GameManager.instance.score = 7;
		SceneManager.LoadScene("menu");
		Engine.frame();
		Assert.Equal("Score: 7", text("Score"));
		foreach ((string button, string scene) in new[] { ("gotoSurvival", "survival"), ("gotoCampaign", "levelselect"),
			("gotoMultiplayer", "multiconnect"), ("gotoLead", "leaderboard"), ("gotoHowTo", "howto") })
		{
			Host.start();
			GameManager.instance.score = 5;
			GameManager.instance.isSurvival = scene != "survival";
			run("MenuController." + button);
			Assert.Equal(scene, Engine.scene);
			Assert.Equal(button == "gotoHowTo" ? 5 : -1, GameManager.instance.score);
			if (button != "gotoLead" && button != "gotoHowTo") Assert.Equal(scene == "survival", GameManager.instance.isSurvival);
		}
	}

	[Fact]
	public void survivalPutsPlayerOnStartAndHidesFarTiles()
	{
		run("MenuController.gotoSurvival");
		Assert.Equal(new Vector3(1, 3, 0), PlayerController.instance.transform.position);
		Assert.Equal(new Vector3(1, 3, -10), Camera.main.transform.position);
		Assert.True(tile("Ground0(Clone)", 2, 3).activeInHierarchy);
		Assert.False(tile("Ground0(Clone)", 30, 32).activeInHierarchy);
		Assert.True(tile("Water0(Clone)", 1, 5).activeInHierarchy);
		Assert.False(tile("Water0(Clone)", 40, 42).activeInHierarchy);
		PlayerController.instance.transform.position = new Vector3(40, 42, 0);
		Engine.frame();
		Assert.True(tile("Water0(Clone)", 40, 42).activeInHierarchy);
		Assert.Equal(new Vector3(40, 42, 0), GameObject.Find("PlayerMap(Clone)").transform.position);
	}

	[Fact]
	public void mapWithMoreColumnsThanRowsBuilds()
	{
		SceneManager.LoadScene("survival");
		ObstacleCreator creator = Engine.all<ObstacleCreator>().Single();
		creator.NUM_ROWS = 40;
		creator.NUM_COLS = 60;
		Engine.frame();
		Assert.False(tile("Ground0(Clone)", 59, 41).activeInHierarchy);
		Host.start();
		run("MenuController.gotoMultiplayer", "type Ann", "ConnectManager.onConnect", "wait 1", "join Bob");
		SceneManager.LoadScene("multigame");
		ObstacleCreatorMultiplayer multi = Engine.all<ObstacleCreatorMultiplayer>().Single();
		multi.NUM_ROWS = 40;
		multi.NUM_COLS = 60;
		Engine.frame();
		Assert.False(tile("Ground0(Clone)", 59, 41).activeInHierarchy);
	}

	[Fact]
	public void levelSelectPansAndStartsTheLevel()
	{
		run("MenuController.gotoCampaign", "drag 100 100 300 100");
		Assert.Equal(new Vector3(-2, 0, -10), Camera.main.transform.position);
		run("LevelController.selectLevel 1");
		Assert.Equal("game", Engine.scene);
		Assert.Equal(new Vector3(2, 4, 0), PlayerController.instance.transform.position);
		Assert.Equal(1, active("House"));
	}

	[Fact]
	public void endTileShowsHolePortalOrHouses()
	{
		run("MenuController.gotoCampaign", "LevelController.selectLevel 1");
		EndTile end = Engine.all<EndTile>().Single();
		end.setImages(3);
		Assert.Equal((1, 0, 0, false), (active("Hole"), active("Portal"), active("House"), end.self[0].enabled));
		end.setImages(9);
		Assert.Equal((0, 1, 0, false), (active("Hole"), active("Portal"), active("House"), end.self[0].enabled));
		end.setImages(2);
		Assert.Equal((0, 0, true), (active("Hole"), active("Portal"), end.self[0].enabled));
		Assert.InRange(active("House"), 1, 2);
	}

	[Fact]
	public void masterConnectsAndSpawnsThePlayer()
	{
		run("MenuController.gotoMultiplayer", "type Ann", "ConnectManager.onConnect", "wait 1");
		Assert.Equal("Waiting for another player...", text("Message"));
		run("join Bob");
		Assert.Equal(("Ann", "Bob", "Game start"), (text("Name1"), text("Name2"), text("Message")));
		run("wait 2.75");
		Assert.Equal("multiconnect", Engine.scene);
		run("wait 0.25");
		Assert.Equal("multigame", Engine.scene);
		Assert.Equal(new Vector3(1, 3, 0), GameObject.Find("PlayerMulti(Clone)").transform.position);
		Assert.Equal(new Vector3(1, 3, -10), Camera.main.transform.position);
		Assert.Equal(("Ann", "Bob"), (text("Name1"), text("Name2")));
		Assert.Null(GameObject.Find("Screen"));
		Assert.False(tile("Water0(Clone)", 40, 42).activeInHierarchy);
		Host.start();
		run("MenuController.gotoMultiplayer");
		Assert.Equal("Ann", Engine.all<InputField>().Single().text);
	}

	[Fact]
	public void joinerSeesTheMasterFirstAndKeepsNoEmptyName()
	{
		run("MenuController.gotoMultiplayer", "join Bob", "ConnectManager.onConnect", "wait 1");
		Assert.Equal(("Bob", "", "Game start"), (text("Name1"), text("Name2"), text("Message")));
		Assert.Equal("none", PlayerPrefs.GetString("PlayerName", "none"));
	}
}

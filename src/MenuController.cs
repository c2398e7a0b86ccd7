/*
 * Drives the main menu: on start it shows the last score when one is stored and plays menu music,
 * and each button handler plays a click, sets shared GameManager state and loads a scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {
	public Text score;
	// Use this for initialization
	void Start () {
		// A negative score means there is no result to show; every navigation handler except
		// gotoHowTo stores -1, so the label stays hidden until a game writes a score.
		if (GameManager.instance.score >= 0){
			score.gameObject.SetActive(true);
			score.text = "Score: " + GameManager.instance.score.ToString();
		}
		else{
			score.gameObject.SetActive(false);
		}
		AudioManager.instance.playMenu();
	}
	
	public void gotoSurvival(){
		AudioManager.instance.clickButton();
		GameManager.instance.score = -1;
		GameManager.instance.isSurvival = true;
		UnityEngine.SceneManagement.SceneManager.LoadScene("survival");
	}


	public void gotoCampaign(){
		AudioManager.instance.clickButton();
		GameManager.instance.score = -1;
		GameManager.instance.isSurvival = false;
		UnityEngine.SceneManagement.SceneManager.LoadScene("levelselect");
	}
	public void gotoMultiplayer(){
		AudioManager.instance.clickButton();
		GameManager.instance.score = -1;
		GameManager.instance.isSurvival = false;
		UnityEngine.SceneManagement.SceneManager.LoadScene("multiconnect");
	}
	public void gotoLead(){
		AudioManager.instance.clickButton();
		GameManager.instance.score = -1;
		UnityEngine.SceneManagement.SceneManager.LoadScene("leaderboard");
	}
	public void gotoHowTo(){
		AudioManager.instance.clickButton();
		UnityEngine.SceneManagement.SceneManager.LoadScene("howto");
	}
}

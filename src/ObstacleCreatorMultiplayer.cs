/*
 * Builds the same tile layout as the single-player builder. At the start cell, only the master
 * client spawns a player through Photon, while other clients place just the minimap marker. Start
 * also writes the first two Photon player names into the labels. Update looks up the player by
 * name until it is found, then culls distant tiles, moves the marker and hides scr.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObstacleCreatorMultiplayer : MonoBehaviour {
	private PlayerControllerMultiplayer playerObj;
	public Transform parentFloor;
	public GameObject[] rockPrefab;
	public GameObject[] waterPrefab;
	public GameObject[] groundPrefab;
	public GameObject[] endPrefab;
	public GameObject[] lavaPrefab;
	public GameObject playerMapPrefab;
	public string MAP_STRING;
	private GameObject[] groundObjs;
	private GameObject[] restObjs;
	private GameObject playerMapObj;
	public Text name1;
	public Text name2;
	public GameObject scr;

	/// <summary>
	/// Set in the inspector rather than read from GameManager; when false, MAP_STRING keeps its
	/// inspector value.
	/// </summary>
	public bool isSurvival;
	public int NUM_ROWS = 50;
	public int NUM_COLS = 50;
	void Start () {
		groundObjs = new GameObject[NUM_COLS*NUM_ROWS];
		restObjs = new GameObject[NUM_COLS*NUM_ROWS];
		if (isSurvival){
			MAP_STRING = GameManager.instance.survivalString;
		}
		loadLevel();
		
		// The Photon player list must hold at least two entries, or indexing throws.
		name1.text = PhotonNetwork.playerList[0].name;
		name2.text = PhotonNetwork.playerList[1].name;
	}
	
	public void loadLevel() {
		char[] listOfLetter = MAP_STRING.ToCharArray();
		for(int row = 0; row < NUM_ROWS; row++) {
			for(int col = 0; col < NUM_COLS; col++) {
				// Row-major read: with 50 columns, row 1 col 4 reads character 4 + 50 = 54; the
				// string needs NUM_ROWS * NUM_COLS characters.
				int cell = col + NUM_COLS * row;
				char value = listOfLetter[cell];
				createEntity(value, row, col);
			}
		}
	}

	private void createEntity(char _value, int _row, int _col)
	{
		bool create_obj = true;
		GameObject objInit = null;
		GameObject objInit2 = null;
		// Each PhotonNetwork.Instantiate call creates a networked player, so only the master
		// client calls it; the position is then set locally at the start cell.
		if (_value == TileController.INIT && PhotonNetwork.player.isMasterClient)
		{
			GameObject playerObjOb = PhotonNetwork.Instantiate("PlayerMulti", Vector3.zero, Quaternion.identity, 0);
			playerObj = playerObjOb.GetComponent<PlayerControllerMultiplayer>();
			playerObj.transform.position = new Vector3(_col * TileController.TILE_WIDTH,_row * TileController.TILE_HEIGHT + 2, 0);
			playerObj.setInstantCamera();
			playerMapObj = Instantiate(playerMapPrefab);
			playerMapObj.transform.position = new Vector3(_col * TileController.TILE_WIDTH,_row * TileController.TILE_HEIGHT + 2, 1.9f);
		}
		else if (_value == TileController.INIT) {
			playerMapObj = Instantiate(playerMapPrefab);
			playerMapObj.transform.position = new Vector3(_col * TileController.TILE_WIDTH,_row * TileController.TILE_HEIGHT + 2, 1.9f);
		}
		else if (_value == TileController.ROCK)
		{
			objInit = Instantiate(rockPrefab[0]);
			objInit2 = Instantiate(rockPrefab[1]);
		}
		else if (_value == TileController.WATER)
		{
			objInit = Instantiate(waterPrefab[0]);
			objInit2 = Instantiate(waterPrefab[1]);
			create_obj = false;
		}
		else if (_value == TileController.LAVA)
		{
			objInit = Instantiate(lavaPrefab[0]);
			objInit2 = Instantiate(groundPrefab[1]);
			create_obj = false;
		}
		else if (_value == TileController.END)
		{

			GameObject endOBJ = Instantiate(endPrefab[0]);
			// Unlike the single-player builder, both end objects sit at the +2.3 y offset and no
			// level images are set.
			endOBJ.transform.position = new Vector3(_col * TileController.TILE_WIDTH,_row * TileController.TILE_HEIGHT + 2.3f, 2);

			GameObject endOBJ2 = Instantiate(endPrefab[1]);
			endOBJ2.transform.position = new Vector3(_col * TileController.TILE_WIDTH,_row * TileController.TILE_HEIGHT + 2.3f, 1.9f);

		}
		
		if (create_obj) {
			GameObject obj = Instantiate(groundPrefab[0]);
			GameObject obj1 = Instantiate(groundPrefab[1]);
			groundObjs[getPos(_col,_row)] = obj;
			obj.transform.parent = parentFloor.transform;
			obj.transform.position = new Vector3(_col * TileController.TILE_WIDTH, _row * TileController.TILE_HEIGHT + 2, 2.1f);
			obj1.transform.parent = parentFloor.transform;
			obj1.transform.position = new Vector3(_col * TileController.TILE_WIDTH, _row * TileController.TILE_HEIGHT + 2, 2.1f);
		}
		// Only objInit is recorded for culling; objInit2, obj1 and the end objects are never
		// toggled.
		restObjs[getPos(_col,_row)] = objInit;

		if (objInit != null)
		{
			objInit.transform.parent = parentFloor.transform;
			objInit.transform.position = new Vector3(_col * TileController.TILE_WIDTH,_row * TileController.TILE_HEIGHT + 2, 2);
			if (objInit2 != null)
			{
				objInit2.transform.parent = parentFloor.transform;
				objInit2.transform.position = new Vector3(_col * TileController.TILE_WIDTH, _row * TileController.TILE_HEIGHT + 2, 2);
			}
		}
	}
	private int getPos(int _col, int _row) {
		// getPos(4, 1) with 50 rows is 1 + 4 * 50 = 201, a different slot from the 54 that
		// loadLevel reads, but still unique per cell.
		return _row + (_col * NUM_ROWS);
	}
	
	// Update is called once per frame
	void Update () {
		if (playerObj == null)
		{
			// Finds the Photon-spawned player by its default clone name; until it exists, each
			// frame skips culling, the marker update and hiding scr.
			GameObject playerObjOb = GameObject.Find("PlayerMulti(Clone)");
			if(playerObjOb == null)
				return;
			playerObj = playerObjOb.GetComponent<PlayerControllerMultiplayer>();
		}
		
		Vector2 playerPos = new Vector2(playerObj.transform.position.x, playerObj.transform.position.y);

		for (int i = 0; i < groundObjs.Length; i++){
			if (groundObjs[i] != null){
			Vector2 tilePos = new Vector2(groundObjs[i].transform.position.x, groundObjs[i].transform.position.y);
			if (Vector2.Distance(playerPos, tilePos) > 20f){
				groundObjs[i].gameObject.SetActive(false);
			}
			else{
				groundObjs[i].gameObject.SetActive(true);
			}
			}

			if (restObjs[i] != null){

				Vector2 tilePos = new Vector2(restObjs[i].transform.position.x, restObjs[i].transform.position.y);
				if (Vector2.Distance(playerPos, tilePos) > 20f){
					restObjs[i].gameObject.SetActive(false);
				}
				else{
					restObjs[i].gameObject.SetActive(true);
				}
			}
		}

		// The marker follows the static instance rather than playerObj, and moves only once both
		// exist.
		if (playerMapObj != null && PlayerControllerMultiplayer.instance)
			playerMapObj.transform.position = PlayerControllerMultiplayer.instance.transform.position;
		
		// This runs on every frame once the player is found, so scr stays hidden from then on.
		scr.gameObject.SetActive(false);
	}
	
}

/*
 * Builds the tile map from a character string at startup, then each frame hides tracked tiles far
 * from the player. Start takes the string from GameManager, loadLevel walks it cell by cell, and
 * createEntity instantiates the prefabs for each character. createEntity records one ground object
 * and one other object per cell in two arrays that Update then toggles, and Update also moves the
 * minimap marker onto the player.
 */
using UnityEngine;

using UnityEngine.UI;

public class ObstacleCreator : MonoBehaviour {

	public Transform parentFloor;
	public GameObject[] rockPrefab;
	public GameObject[] waterPrefab;
	public GameObject[] lavaPrefab;
	public GameObject[] groundPrefab;
	public PlayerController playerObj;
	public GameObject[] endPrefab;
	public GameObject playerMapPrefab;
	public string MAP_STRING;
	private GameObject[] groundObjs;
	private GameObject[] restObjs;
	private GameObject playerMapObj;

	public int NUM_ROWS = 50;
	public int NUM_COLS = 50;
	void Start () {
		// Both arrays hold one slot per cell and must exist before loadLevel writes into them.
		groundObjs = new GameObject[NUM_COLS*NUM_ROWS];
		restObjs = new GameObject[NUM_COLS*NUM_ROWS];
		if (GameManager.instance.isSurvival){
			MAP_STRING = GameManager.instance.survivalString;
		}
		else{
			MAP_STRING = GameManager.instance.getLevelString();
		}
		loadLevel();

	}
	
	public void loadLevel() {
		// MAP_STRING needs at least NUM_ROWS * NUM_COLS characters or indexing throws; with 50
		// columns, row 2 col 3 reads character 3 + 50 * 2 = 103.
		char[] listOfLetter = MAP_STRING.ToCharArray();
		for(int row = 0; row < NUM_ROWS; row++) {
			for(int col = 0; col < NUM_COLS; col++) {
				int cell = col + NUM_COLS * row;
				char value = listOfLetter[cell];
				createEntity(value, row, col);
			}
		}
	}
	private void createEntity(char _value, int _row, int _col)
	{
		// Water and lava clear create_obj so no ground is laid; every other character, including
		// the start cell, end cell and unmatched characters, gets ground.
		bool create_obj = true;
		GameObject objInit = null;
		GameObject objInit2 = null;
		if (_value == TileController.INIT)
		{
			// The player sits at z 0 and the minimap marker at z 1.9; x is col * TILE_WIDTH and y
			// is row * TILE_HEIGHT + 2, the offset the tiles below share.
			playerObj.transform.position = new Vector3(_col * TileController.TILE_WIDTH,_row * TileController.TILE_HEIGHT + 2, 0);
			playerObj.setInstantCamera();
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
			// Lava pairs its own prefab with the second ground prefab.
			objInit2 = Instantiate(groundPrefab[1]);
			create_obj = false;
		}
		else if (_value == TileController.END)
		{

			GameObject endOBJ = Instantiate(endPrefab[0]);
			endOBJ.transform.position = new Vector3(_col * TileController.TILE_WIDTH,_row * TileController.TILE_HEIGHT + 2.3f, 2);

			GameObject endOBJ2 = Instantiate(endPrefab[1]);
			endOBJ2.transform.position = new Vector3(_col * TileController.TILE_WIDTH,_row * TileController.TILE_HEIGHT + 2, 1.9f);
			if (!GameManager.instance.isSurvival){
				// Level images on the end tile are set only in campaign mode, from the selected
				// level.
				endOBJ.GetComponent<EndTile>().setImages(GameManager.instance.selectedLevel);
			}
		}
		if(create_obj) {
			GameObject obj = Instantiate(groundPrefab[0]);
			GameObject obj1 = Instantiate(groundPrefab[1]);
			groundObjs[getPos(_col,_row)] = obj;
			obj.transform.parent = parentFloor.transform;
			obj.transform.position = new Vector3(_col * TileController.TILE_WIDTH, _row * TileController.TILE_HEIGHT + 2, 2.1f);
			obj1.transform.parent = parentFloor.transform;
			obj1.transform.position = new Vector3(_col * TileController.TILE_WIDTH, _row * TileController.TILE_HEIGHT + 2, 2.1f);
		}
		// Only objInit is stored, so Update toggles it but never objInit2, obj1 or the end
		// objects.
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
	/// <summary>
	/// Indexes column-major (row + col * NUM_ROWS), unlike loadLevel.
	/// </summary>
	private int getPos(int _col, int _row){
		// With 50 rows, getPos(3, 2) gives 2 + 3 * 50 = 152, unique for every in-range cell.
		return _row + (_col * NUM_ROWS);
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 playerPos = new Vector2(playerObj.transform.position.x, playerObj.transform.position.y);

		for (int i = 0; i < groundObjs.Length; i++){
			if (groundObjs[i] != null){
			Vector2 tilePos = new Vector2(groundObjs[i].transform.position.x, groundObjs[i].transform.position.y);
			// Distance uses only x and y; tiles more than 20 units away are deactivated, nearer
			// ones reactivated.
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
		playerMapObj.transform.position = PlayerController.instance.transform.position;
	}
	
}

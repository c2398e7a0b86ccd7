/*
 * Forwards mouse presses and drags on this object's collider to the LevelController found by
 * object name at startup.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
	private LevelController m_levelController;
	// Use this for initialization
	void Start ()
	{
		m_levelController = GameObject.Find("LevelController").GetComponent<LevelController>();
	}

	private void OnMouseDown()
	{
		m_levelController.setMousePos();
	}
	private void OnMouseDrag()
	{
		m_levelController.dragMouse();
	}
}

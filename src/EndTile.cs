using UnityEngine;

public class EndTile : MonoBehaviour
{
    // all the houses in the endpoint
    public GameObject[] houses;

    // hole or portal
    public GameObject hole, portal;

    // the sprite renderer of the tile
    public SpriteRenderer[] self;

    

    // Awake is called when the script instance is being loaded
    private void Awake()
    {
        // first deactivate all houses and renderer
        for (int i = 0; i < houses.Length; i++)
        {
            houses[i].SetActive(false);
        }
        hole.SetActive(false);
        portal.SetActive(false);
        for (int t = 0; t < self.Length; t++)
        {
            self[t].enabled = true;
        }
    }

    public void setImages(int level)
    {
        // Hole and portal replace the tile, so its sprites are hidden.
        if (level == 3)
        {
            // 3 is hole, shows hole
            for (int i = 0; i < houses.Length; i++)
            {
                houses[i].SetActive(false);
            }
            hole.SetActive(true);
            portal.SetActive(false);
            for (int t = 0; t < self.Length; t++)
            {
                self[t].enabled = false;
            }
        } 
        else if (level == 9)
        {
            // 9 is portal, shows portal
            for (int i = 0; i < houses.Length; i++)
            {
                houses[i].SetActive(false);
            }
            portal.SetActive(true);
            hole.SetActive(false);
            for (int t = 0; t < self.Length; t++)
            {
                self[t].enabled = false;
            }
        }
        else
        {
            // Houses left on by an earlier call stay active in this branch.
            hole.SetActive(false);
            portal.SetActive(false);
            for (int t = 0; t < self.Length; t++)
            {
                self[t].enabled = true;
            }
            // others, generate a random amount of houses
            for (int i = 0; i < level; i++)
            {
                houses[Random.Range(0, houses.Length)].SetActive(true);
            }
        }
    }
}

/// <summary>
/// Map characters and tile size; any other character is plain ground.
/// </summary>
public class TileController
{
    public const char INIT = 'S', ROCK = 'R', WATER = 'W', LAVA = 'L', END = 'E';
    public const float TILE_WIDTH = 1, TILE_HEIGHT = 1;
}

// Stand-in for 2D Toolkit's tk2dRuntime.TileMap namespace: the game only names it in `using` lines, so it holds one empty type for the namespace to exist.
namespace tk2dRuntime.TileMap
{
    public static class TileMapNamespace
    {
    }
}

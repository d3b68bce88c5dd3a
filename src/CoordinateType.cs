/// <summary>
/// Where a point lives: on the screen in pixels or in the world.
/// </summary>
public enum CoordinateType
{
    Screen,
    World
}

/// <summary>
/// Where a point lives: Coords names the members Screen and World, FollowMouse and CoordinateMover
/// SCREEN and WORLD; both spellings are the same values.
/// </summary>
public enum CoordinateType
{
    Screen,
    World,
    SCREEN = Screen,
    WORLD = World
}

/*
 * Converts between screen and world positions with the main camera, either for the mouse or for
 * any given point.
 */
using UnityEngine;
using static UnityEngine.Camera;
using static UnityEngine.Input;

public static class Coords
{
    public static Vector3 GetMousePosition(CoordinateType type, float zPos = 0)
    {
        var pos = mousePosition;
        switch (type)
        {
            case CoordinateType.Screen:
                return pos;
            case CoordinateType.World:
                // Input.mousePosition has z 0, and ScreenToWorldPoint reads z as the distance from
                // the camera, so zPos sets the depth of the result.
                pos.z = zPos;
                return main.ScreenToWorldPoint(pos);
        }
        return pos;
    }

    public static Vector3 Convert(this Vector3 position, CoordinateType type)
    {
        switch (type)
        {
            case CoordinateType.World:
                return Camera.main.ScreenToWorldPoint(position);
        }
        // Any type other than World maps a world point to the screen; the returned Vector2 becomes
        // a Vector3 with z 0.
        return RectTransformUtility.WorldToScreenPoint(Camera.main, position);
    }
}

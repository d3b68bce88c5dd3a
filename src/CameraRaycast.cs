/*
 * Casts a ray from the main camera through a screen point, or through the mouse position, and
 * returns the first physics hit.
 */
using UnityEngine;
using static UnityEngine.Input;

public static class CameraRaycast
{
    public static RaycastHit GetPhysicsHit(Vector3 point)
    {
        var posRay = Camera.main.ScreenPointToRay(point);

        RaycastHit hit;
        // On a miss the returned hit keeps its default value, with a null collider, so callers can
        // test the collider.
        Physics.Raycast(posRay, out hit);

        return hit;
    }

    public static RaycastHit GetMouseHit()
    {
        return GetPhysicsHit(new Vector3(mousePosition.x, mousePosition.y, 0));
    }
}

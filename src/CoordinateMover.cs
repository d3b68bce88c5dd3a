/*
 * Converts the object's starting position once, at Start, into the chosen coordinate space.
 */
using UnityEngine;

public class CoordinateMover : MonoBehaviour
{
    public CoordinateType Coordinates = CoordinateType.World;

    private void Start()
    {
        transform.position = Coords.Convert(transform.position, Coordinates);
    }
}

using UnityEngine;

namespace TubeRider
{
    /// <summary>
    /// Marks the player: Gameplay holds it and a Platform looks it up on what lands on it.
    /// </summary>
    public class Player : MonoBehaviour
    {
    }
}

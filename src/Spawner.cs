/*
 * On a shared event, creates one copy of each listed prefab at a random point in a box around this
 * object, and can parent the copies to it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Spawner : MonoBehaviour
{
    public GameObject[] ObjectsToSpawn;
    public GameEvent SpawnEvent;
    public bool IsParent;

    private void Awake()
    {
        SpawnEvent.Event += Spawn;
    }

    private void OnDestroy()
    {
        SpawnEvent.Event -= Spawn;
    }

    public void Spawn()
    {
        for (int i = 0; i < ObjectsToSpawn.Length; i++)
        {
            GameObject g = Instantiate(ObjectsToSpawn[i], GetPosition(), Quaternion.identity);
            if (IsParent)
            {
                g.transform.SetParent(transform);
            }
        }
    }

    private Vector3 GetPosition()
    {
        // The box is the transform's local scale centred on its position and ignores rotation. For
        // example, a scale of 4 gives x from -2 to 2.
        float x = Random.Range(-transform.localScale.x / 2f, transform.localScale.x / 2f);
        float y = Random.Range(-transform.localScale.y / 2f, transform.localScale.y / 2f);
        float z = Random.Range(-transform.localScale.z / 2f, transform.localScale.z / 2f);

        return transform.position + new Vector3(x, y, z);
    }
}

/*
 * Swaps an intact object for loose physics shards. On start, if no shards are assigned, the first
 * child becomes the whole object. Every descendant with "_cell" in its name is then hidden and
 * given a timed self-destroy and a rigidbody. Shatter removes the whole object, detaches the
 * children and shows the shards.
 */
using System;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class ShatterableObject : MonoBehaviour {

    public Rigidbody[] shards;
    public FloatReference ShardDeathTime;
    public GameObject WholeObject;

    // Use this for initialization
    void Start () {
        if (shards==null|| shards.Length <= 0)
        {
            WholeObject = transform.GetChild(0).gameObject;
            Transform[] children = gameObject.GetComponentsInChildren<Transform>().Where(x => x.name.Contains("_cell")).ToArray();
            foreach (var child in children)
            {
                child.gameObject.SetActive(false);
                child.gameObject.AddComponent<DieAfterDelay>().Delay.Value = ShardDeathTime.Value;
            }

            shards = children.Select(x => x.gameObject.AddComponent<Rigidbody>()).ToArray();
        }
    }
    public void Shatter()
    {
        Destroy(WholeObject);
        transform.DetachChildren();

        foreach (var shard in shards)
        {
            shard.gameObject.SetActive(true);
        }


        Destroy(gameObject);
    }


}

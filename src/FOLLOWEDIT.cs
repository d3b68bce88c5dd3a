using UnityEngine;

/// <summary>
/// Runs in the editor too, so the aim is kept while scenes are edited.
/// </summary>
[ExecuteInEditMode]

public class FOLLOWEDIT : MonoBehaviour {

	public Transform TARGET;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// With no target set, the current rotation is left as it is.
		if(TARGET)
			transform.LookAt(TARGET);

	}
}

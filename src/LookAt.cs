using UnityEngine;

public class lookat : MonoBehaviour {
    public Transform target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // With no target the object keeps its last facing. HealthScript assigns one at start.
        if (target != null)
        {
            transform.LookAt(target);
        }
	}
}

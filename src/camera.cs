using UnityEngine;
/// <summary>
/// Destroy itself
/// </summary>

public class camera : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}

/// <summary>
/// Destroy the object after passed time.
/// </summary>
/// <param name="time">Time.</param>
    public void clean(float time)
    {
        // Removal waits time seconds. Zero removes it at the end of this frame.
        Destroy(this.gameObject, time);
    }
}

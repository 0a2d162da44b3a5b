using UnityEngine;

/// <summary>
/// Marks a huntable animal. a stays true while the animal lives; HealthScript.Death clears it.
/// </summary>
public class animal : MonoBehaviour {
    public bool a = true;
}

using UnityEngine;

/// <summary>
/// Starts the level and fires the bow. release() casts one ray along the main camera's forward
/// and hurts the living animal it hits, by the name of the hit collider.
/// </summary>
public class gamecontroller : MonoBehaviour {
    public bool gameStart;

    void Start () {
        // PathFollow moves its animal only while this is true.
        gameStart = true;
    }

    /// <summary>
    /// Damage is the HealthScript's head or inner for a collider of that name, else its outer.
    /// Health left above 0 shows on the bar and the animal flees; otherwise it dies.
    /// </summary>
    public void release()
    {
        RaycastHit hit;
        Transform aim = Camera.main.transform;
        if (!Physics.Raycast(aim.position, aim.forward, out hit))
        {
            return;
        }
        HealthScript health = hit.collider.GetComponentInParent<HealthScript>();
        if (health == null || health.Dead)
        {
            return;
        }
        int damage = health.outer;
        if (hit.collider.name == "head")
        {
            damage = health.head;
        }
        else if (hit.collider.name == "inner")
        {
            damage = health.inner;
        }
        float left = health.die.value - damage;
        if (left > 0)
        {
            health.checkHealth(left);
            if (health.GetComponent<Ranaway>() != null)
            {
                health.GetComponent<Ranaway>()._Run();
            }
        }
        else
        {
            health.Death();
        }
    }
}

/*
 * Sends a living animal straight toward targetPos when _Run is called, taking it off its path.
 */
using UnityEngine;

/// <summary>
/// Use to Activate animal Run State
/// </summary>




public class Ranaway : MonoBehaviour {

    public Transform targetPos;
    [HideInInspector]
    public bool RanAway;
    float dist;
    float speed = 5;
    void Start()
    {


    }
    void Update()
    {
        // Movement ends once HealthScript reports Dead. Otherwise the object moves at 5 units per
        // second, faces the target, and clears RanAway when the distance measured before the move
        // is 1 or less.
        if (!GetComponent<HealthScript>().Dead)
        {
            if (RanAway && targetPos != null)
            {
                dist = Vector3.Distance(targetPos.position, transform.position);
                transform.position = Vector3.MoveTowards(transform.position, targetPos.position, Time.deltaTime * speed);
                transform.LookAt(targetPos.transform);
                if (dist <= 1)
                {
                    RanAway = false;
                }
            }
        }
    }
    public void _Run()
    {
        // use to Activate RanAway state to run away
        if (!GetComponent<HealthScript>().Dead)
        {
            if (targetPos != null)
            {
                RanAway = true;
                // The run values are set on the Animator only when a PathFollow is present, and
                // that PathFollow is then disabled so it no longer moves the object.
                if (GetComponent<PathFollow>() != null)
                {
                    GetComponent<PathFollow>().enabled = false;
                    GetComponent<Animator>().SetInteger("State", 1);
                    GetComponent<Animator>().SetInteger("Run_State", 1);
                }
            }
            else
            {
                GetComponent<Animator>().SetInteger("State", 0);
            }
        }
    }
}

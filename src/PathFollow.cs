/*
 * Moves an object through the children of a path transform, one waypoint at a time, once the
 * gamecontroller reports gameStart. Start hides each waypoint's renderer and lets movement begin
 * 0.1 seconds later through the Go coroutine. Each frame, Update steps toward the current child,
 * sets the Animator's State and Run_State from speed, and can turn toward the target. On arrival
 * it moves to the next index, either looping or stopping at the last point through deactivate.
 */
using UnityEngine;
using System.Collections;

public class PathFollow : MonoBehaviour
{

    public Transform path;
    public bool repeat;
    public float speed = 1f;
    public float reachDist = 1f;
    /// <summary>
    /// Index into path's children, which must stay below path.childCount.
    /// </summary>
    public int currentPoint;
    bool go;
    gamecontroller state;
    public enum rotateTOObject{ yes,no}
    public rotateTOObject rotateOrNot;
    public enum direction { Forward,Backward}
    public direction PlayerDirection;
    void Start()
    {
        go = false;
        state = (gamecontroller)FindObjectOfType(typeof(gamecontroller));

        if (path != null)
        {
            // Every child needs a Renderer. At the first child without one, Start returns before
            // Go is started, so go stays false.
            for (int i = 0; i < path.childCount; i++)
            {
                if (!path.GetChild(i).GetComponent<Renderer>())
                {
                    return;
                }
                path.GetChild(i).GetComponent<Renderer>().enabled = false;
            }
            StartCoroutine(Go());
        }
    }
    IEnumerator Go()
    {
        yield return new WaitForSeconds(0.1f);
        go = true;
    }

    void Update()
    {
        if (state.gameStart)
        {
            if (path != null)
            {
                // Distance is measured before this frame's move, so arrival is judged on the
                // previous position.
                float dist = Vector3.Distance(path.GetChild(currentPoint).transform.position, transform.position);
                if (go == true)
                {
                    transform.position = Vector3.MoveTowards(transform.position, path.GetChild(currentPoint).transform.position, Time.deltaTime * speed);
                    Vector3 targetDirection = path.GetChild(currentPoint).transform.position - transform.position;
                    // Speed 0.8 sets State 1 and Run_State 0, and speed 2 sets State 1 and
                    // Run_State 1. Speeds of 0.5 or less leave the Animator unchanged.
                    if(speed > 0.5  && speed<=1)
                    {
                        GetComponent<Animator>().SetInteger("State", 1);
                        GetComponent<Animator>().SetInteger("Run_State", 0);
                    }
                    else if(speed > 1)
                    {
                        GetComponent<Animator>().SetInteger("State", 1);
                        GetComponent<Animator>().SetInteger("Run_State", 1);
                    }
                    Quaternion Tdirection = Quaternion.LookRotation(targetDirection);
                    Quaternion myRotation = transform.rotation;
                    if (rotateOrNot == rotateTOObject.yes)
                    {
                        // The Slerp fraction is deltaTime times speed. For example, at 60 frames
                        // per second and speed 2, each frame covers about 3% of the remaining
                        // turn.
                        transform.rotation = Quaternion.Slerp(myRotation, Tdirection, Time.deltaTime * speed);
                    }
                    if (dist <= reachDist)
                    {
                        if (repeat == true)
                        {
                            if (PlayerDirection == direction.Forward)
                            {
                                // With 4 children, Forward wraps from 3 to 0 and Backward wraps
                                // from 0 to 3.
                                currentPoint = (currentPoint + 1) % path.childCount;
                            }
                            else if (PlayerDirection == direction.Backward)
                            {
                                currentPoint = (currentPoint > 0) ? currentPoint - 1 : path.childCount - 1;
                            }
                        }
                        else if (repeat == false)
                        {
                            // Without repeat, Backward from index 2 on 4 children visits 2, 1, 0,
                            // then wraps to 3. In both directions the last index ends the walk
                            // once dist is under 1.
                            if (currentPoint < path.childCount - 1)
                            {
                                if (PlayerDirection == direction.Forward)
                                {
                                    currentPoint += 1;
                                }
                                else if (PlayerDirection == direction.Backward)
                                {
                                    currentPoint = (currentPoint > 0) ? currentPoint - 1 : path.childCount - 1;
                                }
                            }
                            else if (currentPoint == path.childCount - 1 && (dist < 1))
                            {
                                deactivate();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets State to 0 and clears path, so Update skips all movement until a path is assigned
    /// again.
    /// </summary>
    public void deactivate()
    {
        GetComponent<Animator>().SetInteger("State", 0);
        go = false;
        path = null;
    }
}

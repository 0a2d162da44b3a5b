/*
 * Tracks an enemy's shown health and handles its one-time death. checkHealth reveals and fills the
 * slider as values arrive. Death adds to the Bulleye count in PlayerPrefs when the kill matches
 * the level's first task, turns off colliders and movement, plays the second sound and schedules
 * destruction. Start must run first, because Death uses the Level script and CurrentLevel value
 * that Start looks up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HealthScript : MonoBehaviour
{
    public int outer;
    public int inner;
    public int head;
    public Slider die;
    [HideInInspector]
    public bool Dead;
    public bool DestroyAfterDeath = true;
    public float DestroyAfterDeath_TimeAmount = 10;
    public AudioClip[] DeadSound;
    [HideInInspector]
    public int Bulleye;
    Level level;
   
    int currentlevel;
	// Use this for initialization
	void Start ()
    {
        
        // The slider starts full and hidden, and appears only once checkHealth gets a positive
        // value.
        die.value = 100;
        die.gameObject.SetActive(false);
        Dead = false;
        level = (Level)FindObjectOfType(typeof(Level)); //find the script
        // When the slider's parent has a lookat component, it is aimed at the scene object named
        // EnemySliderFacePos.
        if  (die.gameObject.transform.parent.GetComponent<lookat>() !=null)
            die.gameObject.transform.parent.GetComponent<lookat>().target = GameObject.Find("EnemySliderFacePos").transform;
        currentlevel = PlayerPrefs.GetInt("CurrentLevel");


    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    public void checkHealth(float Health)
    {
        // Values of zero or below are ignored and leave the slider unchanged. Positive values play
        // DeadSound[0] if any clip exists, then show the slider at that value.
        if (Health > 0)
        {
            if (DeadSound.Length > 0)
            {
                transform.GetComponent<AudioSource>().clip = DeadSound[0];
                transform.GetComponent<AudioSource>().Play();
            }
           die.gameObject.SetActive(true);
            die.value = Health;
        }

      
    }
    public void Death()
    {
        // The Dead flag makes the death steps run once, and repeat calls do nothing.
        if (!Dead)
        {
            Dead = true;
            if (die.gameObject.activeSelf)
            {
                die.gameObject.SetActive(false);
            }
            // CurrentLevel must be at least 1 to index levelTask1. The counter rises when the
            // level's first task word is ANIMALS, so any kill counts, or when it matches this
            // object's name, both compared ignoring case.
            if (string.Compare(level.levelTask1[currentlevel - 1][0], "ANIMALS", true) == 0)
            {
                Bulleye = PlayerPrefs.GetInt("Bulleye") + 1;
                PlayerPrefs.SetInt("Bulleye", Bulleye);
                Debug.Log("Animals :" + Bulleye);
            }
            else if ( string.Compare(level.levelTask1[currentlevel - 1][0], transform.name, true) == 0)
            {
                Bulleye = PlayerPrefs.GetInt("Bulleye") + 1;
                PlayerPrefs.SetInt("Bulleye", Bulleye);
                Debug.Log("specific:" + Bulleye);
            }
            // Disables every collider on this object and its children.
            Collider[] col = transform.GetComponentsInChildren<Collider>();
            foreach (Collider c in col)
            {
                c.enabled = false;
            }       
            transform.GetComponent<Animator>().SetTrigger("Death");
            if (DeadSound.Length > 1)
            {
                transform.GetComponent<AudioSource>().clip = DeadSound[1];
                transform.GetComponent<AudioSource>().Play();
            }
            if (transform.GetComponent<PathFollow>() != null)
            {
                transform.GetComponent<PathFollow>().enabled = false;
            }
            if (transform.GetComponent<animal>() != null)
            {
                transform.GetComponent<animal>().a = false;
            }
            if (DestroyAfterDeath)
            {
                 DestroyBody(this.gameObject, DestroyAfterDeath_TimeAmount);
            }
        }
    }
    void DestroyBody(GameObject body, float timeAmount)
    {
        Destroy(body, timeAmount);
    }
}

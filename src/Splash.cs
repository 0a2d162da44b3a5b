using UnityEngine;
using System.Collections;
using UnityEngine.UI;                          //For access to the Text class
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {

    public bl_SceneLoader loader;
	// Use this for initialization
	void Start () {
        // Opens the main menu after 3.5 seconds.
        StartCoroutine(Wait());
	}
	
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3.5f);
        loader.LoadLevel("MainMenu");
    }
}

/*
 * Builds a level grid from the children of btnContainer. Each button gets its number as a label,
 * unlocked state from "LevelCompleted" and white star images from "Star_i". Buttons from index 10
 * on start hidden, and left_bttn/right_bttn page between two pages of ten through levelBttn. Each
 * LevelN handler stores its number under "CurrentLevel" and loads one of four scenes. Escape and
 * the back button return to "Vehicleselect".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class LevelSelection : MonoBehaviour {

    public static int LevelCompleted;
    public Image btnContainer;
    /// <summary>
    /// Current page, 0 or 1; the arrow handlers keep it in that range.
    /// </summary>
    private int LevelNumber = 0;
    private int player_name;
    private int btnLength;
    private int bttnCount;
    public bl_SceneLoader loader;
    public AudioSource click;

	private void Start () {
        
        if (PlayerPrefs.GetInt ("soundOnOff") == 0 && AudioListener.pause) {
            AudioListener.pause = false;
        }
        // Highest unlocked button index; for example, 3 unlocks buttons 0–3, shown as levels 1–4.
        btnLength = PlayerPrefs.GetInt ("LevelCompleted");
        Debug.Log (btnLength);
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("VolumeLevel");
        GetComponent<AudioSource>().enabled = true;

		// Each child button is expected to hold a Text at child 0, a star container at child 1 and
		// an object at child 2 that is hidden here.
		for (int i = 0; i < btnContainer.gameObject.transform.childCount; i++) {
			btnContainer.gameObject.transform.GetChild (i).transform.GetChild (0).
			GetComponent<Text> ().text = string.Empty + (i + 1);

			// The first button stays interactable, and the later ones are locked until the check
			// below.
			if (i != 0) {
				btnContainer.gameObject.transform.GetChild (i).GetComponent<Button> ().interactable = false;
			}

			if (i >= 10) {
				btnContainer.gameObject.transform.GetChild (i).gameObject.SetActive (false);
			}

			// Unlocking runs after locking, so a button at index ≤ LevelCompleted ends up
			// interactable.
			if (btnLength >= i) {
				btnContainer.gameObject.transform.GetChild (i).GetComponent<Button> ().interactable = true;
			}

			btnContainer.gameObject.transform.GetChild (i).transform.GetChild (2).gameObject.SetActive (false);
			// "Star_2" = 2 turns stars 0 and 1 of button 2 white; the container needs at least
			// that many children.
			for (int j = 0; j < PlayerPrefs.GetInt ("Star_" + i); j++) {
				btnContainer.gameObject.transform.GetChild (i).transform.GetChild (1).transform.GetChild (j).GetComponent<Image> ().color = Color.white;
			}
		}
	}

    /// <summary>
    /// Page 1 shows indices 0–9 and page 2 shows index 10 and up; any other value leaves every
    /// button hidden.
    /// </summary>
    void levelBttn(int level)
    {
        for (int i = 0; i < btnContainer.gameObject.transform.childCount; i++)
        {
            btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(false);
            if (level == 1)
            {
                if (i < 10)
                {
                    btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
            else if (level == 2)
            {
                if(i >= 10)
                {
                    btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            loader.LoadLevel("Vehicleselect");
        }
    }
    public void left_bttn()
    {
        // Acts only when a page exists in that direction, so the click sound plays only on a real
        // page change.
        if (LevelNumber > 0)
        {
            click.Play();
            LevelNumber--;
            levelBttn(1);
        }
        
    }

    public void right_bttn()
    {
        if (LevelNumber < 1)
        {
            click.Play();
            LevelNumber++;
            levelBttn(2);
        }
    }

    /// <summary>
    /// The stored number and the scene loaded are separate; levels 1–20 map onto the scenes
    /// Level1–Level4 in the order set by these handlers.
    /// </summary>
    public void Level1()
    {
        Debug.Log("Load Level 1");
        PlayerPrefs.SetInt("CurrentLevel",1);
        loader.LoadLevel("Level1");
    }
    public void Level2()
    {
        Debug.Log("Load Level 2");
        PlayerPrefs.SetInt("CurrentLevel", 2);
        loader.LoadLevel("Level2");
    }
    public void Level3()
    {
        Debug.Log("Load Level 3");
        PlayerPrefs.SetInt("CurrentLevel", 3);
        loader.LoadLevel("Level4");
    }
    public void Level4()
    {
        Debug.Log("Load Level 4");
        PlayerPrefs.SetInt("CurrentLevel", 4);
        loader.LoadLevel("Level3");
    }
    public void Level5()
    {
        Debug.Log("Load Level 5");
        PlayerPrefs.SetInt("CurrentLevel", 5);
        loader.LoadLevel("Level2");
    }
    public void Level6()
    {
        Debug.Log("Load Level 6");
        PlayerPrefs.SetInt("CurrentLevel", 6);
        loader.LoadLevel("Level4");
    }
    public void Level7()
    {
        Debug.Log("Load Level 7");
        PlayerPrefs.SetInt("CurrentLevel", 7);
        loader.LoadLevel("Level1");
    }
    public void Level8()
    {
        Debug.Log("Load Level 8");
        PlayerPrefs.SetInt("CurrentLevel", 8);
        loader.LoadLevel("Level4");
    }
    public void Level9()
    {
        Debug.Log("Load Level 9");
        PlayerPrefs.SetInt("CurrentLevel", 9);
        loader.LoadLevel("Level3");
    }
    public void Level10()
    {
        Debug.Log("Load Level 10");
        PlayerPrefs.SetInt("CurrentLevel", 10);
        loader.LoadLevel("Level3");
    }
    public void Level11()
    {
        Debug.Log("Load Level 11");
        PlayerPrefs.SetInt("CurrentLevel", 11);
        loader.LoadLevel("Level1");
    }
    public void Level12()
    {
        Debug.Log("Load Level 12");
        PlayerPrefs.SetInt("CurrentLevel", 12);
        loader.LoadLevel("Level2");
    }
    public void Level13()
    {
        Debug.Log("Load Level 13");
        PlayerPrefs.SetInt("CurrentLevel", 13);
        loader.LoadLevel("Level3");
    }
    public void Level14()
    {
        Debug.Log("Load Level 14");
        PlayerPrefs.SetInt("CurrentLevel", 14);
        loader.LoadLevel("Level4");
    }
    public void Level15()
    {
        Debug.Log("Load Level 15");
        PlayerPrefs.SetInt("CurrentLevel", 15);
        loader.LoadLevel("Level4");
    }
    public void Level16()
    {
        Debug.Log("Load Level 16");
        PlayerPrefs.SetInt("CurrentLevel", 16);
        loader.LoadLevel("Level1");
    }
    public void Level17()
    {
        Debug.Log("Load Level 17");
        PlayerPrefs.SetInt("CurrentLevel", 17);
        loader.LoadLevel("Level3");
    }
    public void Level18()
    {
        Debug.Log("Load Level 18");
        PlayerPrefs.SetInt("CurrentLevel", 18);
        loader.LoadLevel("Level1");
    }
    public void Level19()
    {
        Debug.Log("Load Level 19");
        PlayerPrefs.SetInt("CurrentLevel", 19);
        loader.LoadLevel("Level4");
    }
    public void Level20()
    {
        Debug.Log("Load Level 20");
        PlayerPrefs.SetInt("CurrentLevel", 20);
        loader.LoadLevel("Level1");
    }

    public void LevelSelection_Back()
    {
        click.Play();
        StartCoroutine(back());
    }

    /// <summary>
    /// The 0.1 s delay gives the click started in LevelSelection_Back time to play before the scene
    /// changes.
    /// </summary>
    IEnumerator back()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("Load Velect Selection Screen");
        loader.LoadLevel("Vehicleselect");
    }
}

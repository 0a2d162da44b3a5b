/*
 * Seeds default PlayerPrefs on first launch, using "_isLoginOnce" as the marker. The defaults are
 * volumes, the first car and avatar owned and selected, and sound on. It then applies the saved
 * music volume and pause state and shows the matching sound button sprite. Escape toggles a
 * warning panel, and while that panel is open, play and Moregames do nothing. resetGame wipes
 * every preference and reruns Start so the defaults are seeded again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuBttn_Click : MonoBehaviour{

    public const float DefaultVolumeLevel = 0.5f;
    public static int TotalScore;
    public static int Rateuspop;
    public Sprite[] soundBttnTexture;
    public Image soudnBttn;
    public bl_SceneLoader loader;
    public GameObject warning_panel;
    public static string billingmessage;

    private void Awake()
    {
       
    }
    private void Start()
    {
        string isLoginOnce = PlayerPrefs.GetString("_isLoginOnce");
        // Any value other than "True", including the empty result when the key is absent, counts
        // as a first launch.
        if (isLoginOnce != "True")  // if First Time
        {
            PlayerPrefs.SetString("_isLoginOnce", "True");  // User Will Login next Time
            PlayerPrefs.SetFloat("SFXVolumeLevel", 1f);//set sound_Level at first time
            PlayerPrefs.SetFloat("VolumeLevel", DefaultVolumeLevel);
            PlayerPrefs.SetString("AD", "True");//ad enable
            PlayerPrefs.SetInt("Controller", 0);
            // "car1" and "avatar1" set to 1 make the first items show as owned, because the
            // selection screen reads these keys.
            PlayerPrefs.SetInt("car1", 1);
            PlayerPrefs.SetInt("car", 1);
            PlayerPrefs.SetInt("avatar1", 1);
            PlayerPrefs.SetInt("AVATAR", 1);
            PlayerPrefs.SetInt("soundOnOff", 0);
        }
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("VolumeLevel");
        GetComponent<AudioSource>().enabled = true;

        // A stored 0 means sound on, so a listener paused elsewhere is resumed.
        if (PlayerPrefs.GetInt("soundOnOff")==0 && AudioListener.pause==true)
        {
            AudioListener.pause = false;
        }

        // Sprite 1 marks the paused state and sprite 0 the playing state, matching soundOnOff.
        if (AudioListener.pause == true)
        {
            soudnBttn.overrideSprite = soundBttnTexture[1];
        }
        else
        {
            soudnBttn.overrideSprite = soundBttnTexture[0];
        }

    }

    // Update is called once per frame
    void Update() {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(warning_panel.activeSelf==false)
            {
                warning_panel.SetActive(true);
            }
            else
            {
                warning_panel.SetActive(false);
            }
        }
    }

    public void resetGame()
    {
        PlayerPrefs.DeleteAll();
        // Start runs again after the wipe, so the first-launch branch reseeds every default.
        Start();
    }

    public void warning_cancel()
    {
        warning_panel.SetActive(false);
    }

    /// <summary>
    /// Toggles the global pause and persists it: 1 for paused and 0 for playing. Other screens read
    /// this value at start.
    /// </summary>
    public void soundOnOff()
    {
        AudioListener.pause = !AudioListener.pause;
        if(AudioListener.pause == true)
        {
            soudnBttn.overrideSprite=soundBttnTexture[1];
            PlayerPrefs.SetInt("soundOnOff",1);
        }
        else
        {
            soudnBttn.overrideSprite=soundBttnTexture[0];
            PlayerPrefs.SetInt("soundOnOff",0);
        }
    }

    public void Quit_app()
    {
        Application.Quit();
    }

    public void play()
    {
        if (warning_panel.activeSelf == false)
        {
            loader.LoadLevel("Vehicleselect");
        }
    }

    public void Moregames()
    {
        if (warning_panel.activeSelf == false)
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        }
    }
}

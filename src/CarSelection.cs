/*
 * Runs a shop-and-select screen with two modes held in Bow_Avatar: 1 browses carNumber 1–4 with
 * bow sprites, and 0 browses avatarNumber 1–2. saveGameData copies owned flags from PlayerPrefs
 * ("car1".."car4", "avatar1", "avatar2") into the iconOnOff arrays. checkLockIcon then redraws the
 * arrows, sprite, lock, price and buy button from those flags. Buy_bttn spends "Coin" and sets an
 * owned key, and Drive_bttn saves the owned selection to "car" and "AVATAR" before loading
 * LevelSelection. Every frame, Update eases four spec bars toward widths chosen by carNumber.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarSelection : MonoBehaviour {
    public bl_SceneLoader loader;
    public GameObject _Camera;
    public float smooth;
    private Vector3 newPosition;
    public static string player_car;
    /// <summary>
    /// Owned flags indexed by carNumber, so slot 0 is padding; saveGameData overwrites slots 1–4
    /// from PlayerPrefs.
    /// </summary>
    private int[] iconOnOff = new int[]{0,1,1,1,1,1}; 
    /// <summary>
    /// Cost per carNumber, read as price[carNumber]; for example, car 3 costs 1000 and cars 0–1
    /// cost nothing.
    /// </summary>
    private int[] price= new int[]{0,0,1000,2000,3000};
    /// <summary>
    /// Static, so the value outlives this object, but Start resets it to 1 each time the screen
    /// opens.
    /// </summary>
    public static int carNumber;

    /// <summary>
    /// Avatar flags indexed by avatarNumber 1–2, with slot 0 unused; price_avatar[2] = 3000.
    /// </summary>
    private int[] iconOnOff_avatar = new int[]{0,1,1}; 
    private int[] price_avatar= new int[]{0,0,3000};
    public static int avatarNumber;

    public Text TotalCoin;
    public Text insufficient;
    public Image[] lockIcon;
    public Button buy;
    public GameObject[] CostText;
    public GameObject[] BuyText;

    private Button carButton1;
    private Button carButton2;
    private Button carButton3;
    private int totalCoins;
    /// <summary>
    /// Target widths (sizeDelta.x) of the four spec bars: row carNumber-1, one column per entry of
    /// specs.
    /// </summary>
    public int[,] specsSize= new int[,]{
        {-50,-60,-80,-60},
        {-40,-50,-70,-30},
        {-40,-50,-70,-30},
        {-40,-50,-70,-30}
    };
    public Sprite[] bow;
    public Image Bow_Image;

    public Sprite[] Avatar;
    public Image Avatar_Image;

    public GameObject storePanel;

    public Image[] specs;
    /// <summary>
    /// Mode switch: 1 means the car/bow list and 0 means the avatar list; every button handler
    /// branches on it.
    /// </summary>
    private int Bow_Avatar;
    public GameObject[] SelectionPanel;
    public Text switchbutton;
    

    private void Awake() {
    }

    // Use this for initialization
    void Start () {
        // Mode 1 must be set before saveGameData so that the car flags are the ones loaded here.
        Bow_Avatar=1;
        _Switch();
        totalCoins = PlayerPrefs.GetInt ("Coin");
        saveGameData ();
        TotalCoin.text = totalCoins+"";
        // Both arrow buttons must be found before checkLockIcon, which sets their interactable
        // state.
        carButton1 = GameObject.Find("Prev").GetComponent<Button>();
        carButton2 = GameObject.Find("Next").GetComponent<Button>();
        carNumber = 1;
        avatarNumber = 1;
        checkLockIcon ();
        // A saved soundOnOff of 0 means sound on, so a listener left paused by an earlier screen
        // is resumed.
        if (PlayerPrefs.GetInt ("soundOnOff") == 0 && AudioListener.pause) {
			AudioListener.pause = false;
		}
	}

    void Update()
    {
        changeStat();
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            loader.LoadLevel("MainMenu");
        }
    }

    /// <summary>
    /// Flips between the two modes, loads the flags for the new mode, redraws its item, then swaps
    /// the visible panel.
    /// </summary>
    public void Switch_Bow_Avatar()
    {
        if(Bow_Avatar==0)
        {
            Bow_Avatar=1;
        }
        else if(Bow_Avatar==1)
        {
            Bow_Avatar=0;
        }
        saveGameData ();
        checkLockIcon ();
        _Switch();
    }

    void _Switch()
    {
        if(Bow_Avatar == 0)
        {
            // The label names the other mode, the one the button would switch to.
            switchbutton.text = "SELECT BOW";
            SelectionPanel[0].SetActive(true);
            SelectionPanel[1].SetActive(false);
        }
        else if(Bow_Avatar == 1)
        {
            switchbutton.text = "SELECT AVATAR";
            SelectionPanel[1].SetActive(true);
            SelectionPanel[0].SetActive(false);
        }
    }
    void saveGameData()
    {
        // Only the active mode's keys are read; checkLockIcon calls this again, so each mode
        // reloads its flags before drawing.
        if(Bow_Avatar==1)
        {
            iconOnOff[1]=PlayerPrefs.GetInt ("car1");
            iconOnOff[2]=PlayerPrefs.GetInt ("car2");
            iconOnOff[3]=PlayerPrefs.GetInt ("car3");
            iconOnOff[4]=PlayerPrefs.GetInt ("car4");
        }
        else if(Bow_Avatar==0)
        {
            iconOnOff_avatar[1]=PlayerPrefs.GetInt ("avatar1");
            iconOnOff_avatar[2]=PlayerPrefs.GetInt ("avatar2");
        }
        
    }

    /// <summary>
    /// Lerp with t = deltaTime moves each bar a small fraction of the remaining gap every frame. At
    /// 60 fps, t ≈ 0.017, so a bar at -50 heading to -40 grows about 0.17 in one frame and slows as
    /// it closes in. The rows follow carNumber in both modes.
    /// </summary>
    void changeStat()
    {
        float s1=Mathf.Lerp(specs[0].rectTransform.sizeDelta.x,specsSize[carNumber-1,0],1f*Time.deltaTime);
        float s2=Mathf.Lerp(specs[1].rectTransform.sizeDelta.x,specsSize[carNumber-1,1],1f*Time.deltaTime);
        float s3=Mathf.Lerp(specs[2].rectTransform.sizeDelta.x,specsSize[carNumber-1,2],1f*Time.deltaTime);
        float s4=Mathf.Lerp(specs[3].rectTransform.sizeDelta.x,specsSize[carNumber-1,3],1f*Time.deltaTime);
        specs[0].rectTransform.sizeDelta = new Vector2(s1, specs[0].rectTransform.sizeDelta.y);
        specs[1].rectTransform.sizeDelta = new Vector2(s2, specs[1].rectTransform.sizeDelta.y);
        specs[2].rectTransform.sizeDelta = new Vector2(s3, specs[2].rectTransform.sizeDelta.y);
        specs[3].rectTransform.sizeDelta = new Vector2(s4, specs[3].rectTransform.sizeDelta.y);

    }

    /// <summary>
    /// Steps the active list back by one, stopping at 1, and redraws only if the index changed.
    /// </summary>
    public void left_bttn(){
        if(Bow_Avatar==0)
        {
            if (avatarNumber >1) {
                Debug.Log(avatarNumber);
                avatarNumber--;
                checkLockIcon();
            }
        }
        else
        {
            if (carNumber >1) {
                Debug.Log(carNumber);
                carNumber--;
                checkLockIcon();
            }
        }
        
    }

    /// <summary>
    /// Steps forward, with an upper bound of 2 for avatars and 4 for cars.
    /// </summary>
    public void right_bttn(){
        if(Bow_Avatar==0)
        {
            if (avatarNumber <2) {
                Debug.Log(avatarNumber);
                avatarNumber++;
                checkLockIcon();
            }
        }
        else
        {
            if (carNumber <4) {
            carNumber++;
            Debug.Log(carNumber);
            checkLockIcon();
        }
        }
        

    }

   
    /// <summary>
    /// The car and avatar checks are independent, so both selections are written. An item whose
    /// flag is not 1 leaves the previously saved value in place, yet the level selection scene
    /// still loads.
    /// </summary>
    public void Drive_bttn(){
        if (carNumber == 1) {
            if (iconOnOff [carNumber] == 1) {
                PlayerPrefs.SetInt ("car", 1);
            }
        }
        if (avatarNumber == 1) {
            if (iconOnOff_avatar [avatarNumber] == 1) {
                PlayerPrefs.SetInt ("AVATAR", 1);
            }
        }
        if (carNumber == 2) {
            if (iconOnOff [carNumber] == 1) {
                PlayerPrefs.SetInt ("car", 2);
            }
        }
        if (avatarNumber == 2) {
            if (iconOnOff_avatar [avatarNumber] == 1) {
                PlayerPrefs.SetInt ("AVATAR", 2);
            }
        }
        if (carNumber == 3) {
            if (iconOnOff [carNumber] == 1) {
                PlayerPrefs.SetInt ("car", 3);
            }
        }
        if (carNumber == 4) {
            if (iconOnOff [carNumber] == 1) {
                PlayerPrefs.SetInt ("car", 4);
            }
        }
        loader.LoadLevel ("LevelSelection");
    }
    
    /// <summary>
    /// Balance after the last successful purchase, shown in TotalCoin.
    /// </summary>
    private int remainingCoin;

    public void Buy_bttn()
    {
        if(Bow_Avatar==0)
        {
            // Only the active mode's item is bought. The buy button is disabled for owned items,
            // so this path normally sees unowned ones.
            if(totalCoins >= price_avatar[avatarNumber])
            {
                // For example, 2500 coins buying car 3 (1000) stores 1500 under "Coin" and sets
                // "car3" to 1.
                remainingCoin = totalCoins - price_avatar[avatarNumber];
                PlayerPrefs.SetInt("Coin", remainingCoin);
                if (avatarNumber == 1)
                {
                    PlayerPrefs.SetInt("avatar1", 1);
                }
                if (avatarNumber == 2)
                {
                    PlayerPrefs.SetInt("avatar2", 1);
                }
                // Reloads the flags through saveGameData, so the lock and price vanish at once.
                checkLockIcon();
                TotalCoin.text = remainingCoin + "";
            }
            else
            {
                // Not enough coins opens the store panel instead; checkLockIcon hides it again on
                // the next browse.
                storePanel.SetActive(true);
            }
        }
        else
        {
            if(totalCoins >= price[carNumber])
            {
                remainingCoin = totalCoins - price[carNumber];
                PlayerPrefs.SetInt("Coin", remainingCoin);
                if (carNumber ==1)
                {
                    PlayerPrefs.SetInt("car1", 1);
                }
                if (carNumber == 2)
                {
                    PlayerPrefs.SetInt("car2", 1);
                }
                if (carNumber == 3)
                {
                    PlayerPrefs.SetInt("car3", 1);
                }
                if (carNumber == 4)
                {
                    PlayerPrefs.SetInt("car4", 1);
                }
                checkLockIcon();
                TotalCoin.text = remainingCoin + "";
            }
            else
            {
                storePanel.SetActive(true);
            }
        }
        // Re-reads the balance so the next purchase compares against the updated coin count.
        totalCoins = PlayerPrefs.GetInt("Coin");
    }

    public void Select_bttn(){
        Debug.Log ("Select_bttn");
    }

    public void Back_bttn(){
        loader.LoadLevel ("MainMenu");
    }
	
	/// <summary>
	/// Redraws the active item. It disables Prev at the first index and Next at the last, sets the
	/// sprite at index number-1 and hides the store panel. It then shows the lock, cost and buy
	/// controls only when the item's flag is not 1. Both modes share lockIcon[0], buy, CostText[0]
	/// and BuyText[0], toggling the parents of the text objects.
	/// </summary>
	public void checkLockIcon() {
           if(Bow_Avatar==0)
            {
                if(avatarNumber==1)
            {
                carButton1.interactable = false;
                carButton2.interactable = true;
            }
            else if(avatarNumber==2)
            {
                carButton1.interactable = true;
                carButton2.interactable = false;
            }
            Debug.Log(avatarNumber);
            Avatar_Image.overrideSprite=Avatar[avatarNumber-1];
            storePanel.SetActive(false);

            
             // Flags are reloaded right before the check, so a purchase just made is reflected.
             saveGameData();
             Debug.Log(iconOnOff_avatar[avatarNumber]+"/"+avatarNumber);
            if (iconOnOff_avatar[avatarNumber] == 1) {
                lockIcon[0].enabled = false;
                buy.interactable = false;
                BuyText[0].transform.parent.transform.gameObject.SetActive(false);
                CostText[0].transform.parent.transform.gameObject.SetActive(false);

            }
            else
                {
                    CostText[0].transform.parent.transform.gameObject.SetActive(true);
                    CostText[0].GetComponent<Text>().text = price_avatar[avatarNumber] + "";
                    lockIcon[0].enabled = true;
                    buy.interactable = true;
                    BuyText[0].transform.parent.transform.gameObject.SetActive(true);
                }

            }
            else
            {
                     if(carNumber==1)
            {
                carButton1.interactable = false;
                carButton2.interactable = true;
            }
            // Middle cars 2 and 3 keep both arrows enabled.
            if(carNumber==2)
            {
                carButton1.interactable = true;
                carButton2.interactable = true;
            }
            if(carNumber==3)
            {
                carButton1.interactable = true;
                carButton2.interactable = true;
            }

            if(carNumber==4)
            {
                carButton1.interactable = true;
                carButton2.interactable = false;
            }
             // Sprite arrays are zero-based while carNumber starts at 1.
             Bow_Image.overrideSprite=bow[carNumber-1];

            storePanel.SetActive(false);


            
             saveGameData();
             

            if (iconOnOff [carNumber] == 1) {
                lockIcon[0].enabled = false;
                buy.interactable = false;
                BuyText[0].transform.parent.transform.gameObject.SetActive(false);
                CostText[0].transform.parent.transform.gameObject.SetActive(false);
            }
            else {
                    CostText[0].transform.parent.transform.gameObject.SetActive(true);
                    CostText[0].GetComponent<Text>().text = price [carNumber] + "";
                    lockIcon[0].enabled = true;
                    buy.interactable = true;
                    BuyText[0].transform.parent.transform.gameObject.SetActive(true);
                }

            }
	}

    public void storeBttn()
    {
    }
}

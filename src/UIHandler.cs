/*
 * Switches UI panels on and off by index, toggles the vehicle control objects, and runs a
 * fire-trigger slider countdown. When the countdown ends, it calls release on the gamecontroller
 * component of this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHandler : MonoBehaviour
{
    public GameObject[] UI;
    public GameObject timer;

    [HideInInspector]
    public Sprite[] startImage;

    private Text Score_txt;
    private Text totalArrow_txt;
    private Text currentArrow;
    [HideInInspector]
    public GameObject[] vehicleControll;
    public Slider fireTrigger;
    public bool fireTriggerStart;
    public bool fire;

    /// <summary>
    /// Hides every entry of UI, then shows those listed in k; for example, {0,2} leaves only panels
    /// 0 and 2 visible.
    /// </summary>
    public void panel(int[] k)
    {
        for (int i = 0; i < UI.Length; i++)
        {

            UI[i].SetActive(false);
        }

        for (int i = 0; i < k.Length; i++)
        {
            UI[k[i]].SetActive(true);
        }
        


    }
    /// <summary>
    /// Any nonzero k enables every control object, and 0 disables them all.
    /// </summary>
    public void gameControll(int k)
    {
        for (int i = 0; i < vehicleControll.Length; i++)
        {
            vehicleControll[i].SetActive(k != 0);
        }
    }

    public void Update()
    {
        if (fireTriggerStart)
        {
            fireTrigger.transform.gameObject.SetActive(true);
            // Drains 10 per second, so a value of 30 drops below 1 after about 2.9 s.
            fireTrigger.value -= 10* Time.deltaTime;
            if(fireTrigger.value < 1)
            {
                // The flag is cleared before release is called, so release fires once per
                // countdown.
                fireTriggerStart = false;
                GetComponent<gamecontroller>().release();
            }


        }
        else if (!fireTriggerStart)
        {
            fireTrigger.transform.gameObject.SetActive(false);
        }



    }
}

/*
 * Moves the main camera between four scene markers named pos1 to pos4 and treats the marker index
 * as the chosen player. Each step saves that index to UserPrefs.playerID and refreshes the
 * PlayerSelectionListener stats in a parent object. Start always resets the choice to 0. panel2 is
 * shown only while the index is above 0, and panel1 is hidden once the index reaches 3.
 */
using UnityEngine;
using System.Collections;

public class PlayerSelectionScriptNew : MonoBehaviour {
    public GameObject camera;
    LionSelectionCamera selectionScript;
    public Hashtable ht;
    public GameObject panel1;
    public  GameObject panel2;
    /// <summary>
    /// The index is static, so it is shared by every instance and outlives this object until Start
    /// resets it to 0.
    /// </summary>
    public static int currentSelectedPLayercount = 0;
    string[] playSelectionArray = new string[] { "pos1", "pos2", "pos3", "pos4" };
    // Use this for initialization
    void Start () {

        camera = GameObject.FindWithTag("MainCamera").gameObject;
        ht = new Hashtable();
        UserPrefs.playerID = 0;
        UserPrefs.Save();
        currentSelectedPLayercount = 0;
        GetComponentInParent<PlayerSelectionListener>().SetStats(UserPrefs.playerID);
        setButtonsFalse();
    }
    void setButtonsFalse()
    {
        panel2.GetComponent<UnityEngine.UI.Image>().enabled = false;
        panel2.GetComponent<UnityEngine.UI.Button>().interactable = false;
    }
    // Update is called once per frame
    void Update () {
        
    }
    public void NextOnCLick()
    {
        // The index stays within 0 to 3 because a press at either end does nothing.
        if (currentSelectedPLayercount + 1 < playSelectionArray.Length)
        {
            panel2.GetComponent<UnityEngine.UI.Image>().enabled = true;
            panel2.GetComponent<UnityEngine.UI.Button>().interactable = true;
            currentSelectedPLayercount ++;
            UserPrefs.playerID = currentSelectedPLayercount;
            UserPrefs.Save();

            if (UserPrefs.playerID == 3)
            {
                panel1.GetComponent<UnityEngine.UI.Image>().enabled = false;
                panel1.GetComponent<UnityEngine.UI.Button>().interactable = false;
            }

            // iTween moves the camera to the chosen marker over 5 s while looking at that same
            // marker. For example, at index 2, Next gives index 3 and pos4, and panel1 is hidden.
            ht = new Hashtable();
            ht.Add("time", 5);
            ht.Add("axis", "x");
            ht.Add("looktarget", GameObject.Find(playSelectionArray[currentSelectedPLayercount]).gameObject.transform.position);
            ht.Add("position", GameObject.Find(playSelectionArray[currentSelectedPLayercount]).gameObject.transform.position);
            iTween.MoveTo(camera.gameObject, ht);
            GetComponentInParent<PlayerSelectionListener>().SetStats(currentSelectedPLayercount);
        }
    }
    public void PreviousOnCLick()
    {
        if (currentSelectedPLayercount - 1 >= 0)
        {
            panel1.GetComponent<UnityEngine.UI.Image>().enabled = true;
            panel1.GetComponent<UnityEngine.UI.Button>().interactable = true;
            currentSelectedPLayercount--;
            UserPrefs.playerID = currentSelectedPLayercount;
            UserPrefs.Save();

            if (UserPrefs.playerID == 0)
            {
                panel2.GetComponent<UnityEngine.UI.Image>().enabled = false;
                panel2.GetComponent<UnityEngine.UI.Button>().interactable = false;
            }

            ht = new Hashtable();
            ht.Add("time", 5);
            ht.Add("axis", "x");
            // This mirrors NextOnCLick. For example, Previous from index 1 gives index 0 and pos1,
            // and panel2 is hidden because the start has been reached.
            ht.Add("looktarget", GameObject.Find(playSelectionArray[currentSelectedPLayercount]).gameObject.transform.position);
            ht.Add("position", GameObject.Find(playSelectionArray[currentSelectedPLayercount]).gameObject.transform.position);
            iTween.MoveTo(camera.gameObject, ht);
            GetComponentInParent<PlayerSelectionListener>().SetStats(currentSelectedPLayercount);
        }
    }
}

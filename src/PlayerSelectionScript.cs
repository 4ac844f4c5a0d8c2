/*
 * Runs a character-selection scene with three models found by name, where clicking a model records
 * it in UserPrefs.playerID and saves it. The click also moves the highlight rings and the overhead
 * light onto that model and passes its index to the PlayerSelectionListener on the menu. Start
 * caches the models and their rings, then Init places them and highlights the saved choice. Update
 * starts a click only while wolfInFront is set. When backToMainMenu is true, every delayed or
 * helper method returns at once, so pending Invoke callbacks do nothing after leaving the scene.
 */
using UnityEngine;
using System.Collections;

public class PlayerSelectionScript : MonoBehaviour
{
    public GameObject camViewPos;

    public GameObject camPos;

    public GameObject[] RespawnPositions, WolfPositions;

    public bool initialized;

    public GameObject playerSelectionLight;

    GameObject[] Wolves;
    GameObject[] highlightCircles;

    /// <summary>
    /// currWolf is the selected index (0 to 2) into Wolves and highlightCircles. prevWolf is the
    /// index selected before the latest click.
    /// </summary>
    int currWolf, prevWolf;
    GameObject wolfObject;

    Hashtable iTweenArgs;

    /// <summary>
    /// Gates click handling in Update. A click clears it and the same click sets it again through
    /// InFront, unless backToMainMenu is set, in which case it stays false and later clicks are
    /// ignored.
    /// </summary>
    bool wolfInFront;

    bool isLocomotive;

    CanvasGroup unlockCG, lockCG;

    public bool backToMainMenu;

    GameObject smokeEffect;

    /// <summary>
    /// The first instance to wake claims the static reference. Later instances leave it unchanged
    /// but still run normally.
    /// </summary>
    public static PlayerSelectionScript instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Both arrays are sized here, before Start fills them, because Init and Update index them
        // with currWolf and prevWolf.
        Wolves = new GameObject[3];
        highlightCircles = new GameObject[3];
    }

    // Use this for initialization
    void Start()
    {
        backToMainMenu = false;
        smokeEffect = (GameObject)Resources.Load("Effects/WolfSelectionSmokeEffect");
        Wolves[0] = GameObject.Find("Cheetah_1");
        Wolves[1] = GameObject.Find("Cheetah_2");
        Wolves[2] = GameObject.Find("Cheetah_3");

        highlightCircles[0] = Wolves[0].transform.FindChild("HighlightCircle").gameObject;
        highlightCircles[1] = Wolves[1].transform.FindChild("HighlightCircle").gameObject;
        highlightCircles[2] = Wolves[2].transform.FindChild("HighlightCircle").gameObject;

        // All three rings are switched on here. Init, called just below, turns off every ring
        // except the saved choice.
        highlightCircles[0].gameObject.GetComponent<MeshRenderer>().enabled = true;
        highlightCircles[1].gameObject.GetComponent<MeshRenderer>().enabled = true;
        highlightCircles[2].gameObject.GetComponent<MeshRenderer>().enabled = true;

        wolfInFront = true;
        Init();
    }

    public void Init()
    {
        Wolves[0].transform.position = WolfPositions[0].transform.position;
        Wolves[1].transform.position = WolfPositions[1].transform.position;
        Wolves[2].transform.position = WolfPositions[2].transform.position;
        // UserPrefs.playerID must be 0, 1 or 2, otherwise the Wolves and highlightCircles lookups
        // below go out of range.
        currWolf = UserPrefs.playerID;
        prevWolf = 0;
        wolfInFront = true;
        for (int i = 0; i < 3; i++)
        {
            if (i.Equals(currWolf))
            {
                highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = true;
            }
            else
            {
                highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
        }
        // The light keeps a fixed height of 11.11 and takes only x and z from the selected model.
        // For example, a model at (4, 0, -2) puts the light at (4, 11.11, -2).
        playerSelectionLight.transform.position = new Vector3(Wolves[currWolf].transform.position.x, 11.11f, Wolves[currWolf].transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                GameObject go = hit.collider.gameObject;
                if (go.CompareTag("Player"))
                {
                    if (wolfInFront)
                    {
                        Debug.LogError("wolf in front");
                        // Clicking the model that is already selected ends the handler with no
                        // change of state.
                        if (go.name.Equals(Wolves[currWolf].name))
                        {
                            Debug.LogError(go);
                            Debug.LogError(Wolves[currWolf].name);
                            Debug.LogError("Didn't come here");
                            return;
                        }
                        wolfObject = go;
                        wolfInFront = false;
                        // The old index is saved before currWolf changes so that the previous
                        // model can still be addressed afterwards.
                        prevWolf = currWolf;
                        MoveOutOfFocus();
                        // If the clicked Player-tagged object has none of these three names,
                        // currWolf keeps its old value, and the rest of the handler re-saves and
                        // re-highlights that same model.
                        switch (wolfObject.name)
                        {
                            case "Cheetah_1":
                                currWolf = 0;
                                break;
                            case "Cheetah_2":
                                currWolf = 1;
                                break;
                            case "Cheetah_3":
                                currWolf = 2;
                                break;
                        }
                        // For example, with Cheetah_1 selected, clicking Cheetah_3 sets prevWolf
                        // to 0 and currWolf to 2. It saves 2, lights only ring 2 and moves the
                        // light over Cheetah_3.
                        UserPrefs.playerID = currWolf;
                        UserPrefs.Save();
                        for (int i = 0; i < 3; i++)
                        {
                            if (i.Equals(currWolf))
                            {
                                highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = true;
                            }
                            else
                            {
                                highlightCircles[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
                            }
                        }

                        playerSelectionLight.transform.position = new Vector3(Wolves[currWolf].transform.position.x, 11.11f, Wolves[currWolf].transform.position.z);

                        // The menu is looked up by tag on each click, so a scene without it still
                        // updates the selection and skips only the stats refresh.
                        GameObject pSMenu = GameObject.FindWithTag("PlayerSelectionMenu");
                        if (pSMenu != null)
                        {
                            pSMenu.GetComponent<PlayerSelectionListener>().SetStats(currWolf);
                        }
                        InFront();
                        // After 1.5 s, the model stored in wolfObject is switched to its idle
                        // animation state.
                        Invoke("stopPlayer", 1.5f);
                    }
                }
            }
        }
    }

    void stopPlayer()
    {
        if (backToMainMenu)
        {
            return;
        }
        Animator anim = wolfObject.GetComponent<Animator>();
        anim.SetBool("IsIdle", true);
        anim.SetBool("IsLocomotion", false);
    }

    void stopPrevPlayer()
    {
        if (backToMainMenu)
        {
            return;
        }
        Animator anim = Wolves[prevWolf].GetComponent<Animator>();
        anim.SetBool("IsIdle", true);
        anim.SetBool("IsLocomotion", false);
    }

    void MoveOutOfFocus()
    {
        if (backToMainMenu)
        {
            return;
        }
        isLocomotive = true;
    }

    void MoveToOriginalPosition()
    {
        if (backToMainMenu)
        {
            return;
        }
        // Moves the previously selected model to its respawn marker. The smoke delay then depends
        // on that model's index: 0.25 s, 0.15 s or 0.2 s. After 1.5 s the model is set to idle.
        Wolves[prevWolf].transform.position = RespawnPositions[prevWolf].transform.position;
        if (prevWolf == 0)
        {
            Invoke("showSmoke", 0.25f);
        }
        else if (prevWolf == 1)
        {
            Invoke("showSmoke", 0.15f);
        }
        else
        {
            Invoke("showSmoke", 0.2f);
        }
        Invoke("stopPrevPlayer", 1.5f);
    }

    void showSmoke()
    {
        if (backToMainMenu)
        {
            return;
        }
        // The smoke appears wherever the previous model is at the time this runs, using the
        // rotation stored on the prefab.
        Instantiate(smokeEffect, Wolves[prevWolf].transform.position, smokeEffect.transform.rotation);
    }

    void NotLocomotive()
    {
        if (backToMainMenu)
        {
            return;
        }
        isLocomotive = false;
    }

    void InFront()
    {
        if (backToMainMenu)
        {
            return;
        }
        wolfInFront = true;
    }
}

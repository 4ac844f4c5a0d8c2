/*
 * Moves this object to the LightningPos transform every 3 seconds and holds it in place in
 * between, so any other change to its pose is overwritten every frame. It also starts or stops a
 * repeating thunder sound through GameManager.
 */
using UnityEngine;

public class ThunderRotation : MonoBehaviour {

    GameObject player;

    Vector3 thunder_position;//initialize it with this position
    /// <summary>
    /// This is the pose Update enforces every frame. It starts as the object's own pose and is
    /// replaced from LightningPos each time change is set.
    /// </summary>
    Quaternion thunder_rotation;
    bool change;

    Transform lightning_transform;
    bool isThunderActive;
    bool isInvoking;

    // Use this for initialization
    void Start () 
    {
        player = GameObject.FindWithTag("Player");
        InvokeRepeating("changeRotation", 3.0f, 3.0f);

        thunder_position = transform.position;
        thunder_rotation = transform.rotation;
        lightning_transform = GameObject.FindWithTag("LightningPos").transform;

    }
	
	// Update is called once per frame
	void Update ()
    {
            // In the frame that consumes change, the new pose is only stored. The object takes it
            // one frame later, when this branch writes the stored pose back.
            if (!change)
            {
                transform.position = thunder_position;
                transform.rotation = thunder_rotation;
            }
            else
            {
                thunder_position = lightning_transform.position;
                thunder_rotation = lightning_transform.rotation;

                change = false;
            }
  
    }

    void changeRotation()
    {
  
        change = true;

    }

    public void setIsThunderActive(bool isActive)
    {
        isThunderActive = isActive;

        if (isThunderActive)
        {
            // The sound plays at once and then every 4 s until setIsThunderActive(false) cancels
            // it.
            InvokeRepeating("playThunderSound", 0, 4);
            isInvoking = true;

        }
        else
        {
            CancelInvoke("playThunderSound");
            isInvoking = false;
        }
    }

    void playThunderSound()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.THUNDERSOUND);
        

    }
}

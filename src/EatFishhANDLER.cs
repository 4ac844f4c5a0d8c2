using UnityEngine;

public class EatFishhANDLER : MonoBehaviour
{

    public GameObject fish;

    public GameObject position;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnBtnClick()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().playerEat();
        // The spawned fish copy is destroyed after ten seconds regardless.
        Destroy(Instantiate(fish, position.transform.position, Quaternion.identity), 10);
    }
}

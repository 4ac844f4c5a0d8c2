using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Forwards a button's target object to a SubMenusListener that is created with new rather than
/// added as a component.
/// </summary>
public class OnClickHandlerScript : MonoBehaviour {


	SubMenusListener sml  = new SubMenusListener();
	// Use this for initialization
	void Start () {}

	// Update is called once per frame
	void Update () {}
	public void OnClick(GameObject obj)
	{
		sml.myOnClick(obj);
	}
}

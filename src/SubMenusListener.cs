using UnityEngine;

/// <summary>
/// Opens a sub-menu prefab (store, unlock, rate-us, player selection) with a click sound.
/// </summary>
public class SubMenusListener
{
	public void myOnClick(GameObject obj)
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		Object.Instantiate(obj);
	}
}

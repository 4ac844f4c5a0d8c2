/*
 * Keeps the player's health as a value from 0 to 100 and mirrors it on the health bar through
 * setHealth. It also shows experience fill and level, toggles the running label, and passes the
 * run button's press and release on to the tagged player.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD: the player's health and experience bars, level label and run status, and the run button.
/// </summary>
public class EventHandler : MonoBehaviour
{
	public Image healthBar;
	public Image expBar;
	public Text lbl_level;
	public GameObject runStatus;

	/// <summary>
	/// Every change goes through setHealth, so the bar always shows health divided by 100.
	/// </summary>
	float health = 100f;

	void Start()
	{
		healthBar.fillAmount = health / 100f;
	}

	public void expGain(float fill, int level)
	{
		expBar.fillAmount = fill;
		lbl_level.text = level.ToString();
	}

	public void setFullStatsOnLevelUp()
	{
		setHealth(100f);
	}

	public void setPlayerStatsOnSleep()
	{
		setHealth(100f);
	}

	public void healthCheck()
	{
		// Adds 30 and caps the result at 100; for example, 80 becomes 100.
		setHealth(Mathf.Min(health + 30f, 100f));
	}

	public void playerHealthDown(float damage)
	{
		// Clamps at 0 and plays the hurt sound on every hit. Reaching 0 starts the player's death
		// animation.
		setHealth(Mathf.Max(health - damage, 0f));
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERHEALTHDOWNSOUND);
		if (health <= 0f)
			GameObject.FindWithTag("Player").GetComponent<PlayerController>().deathAnimation();
	}

	public void setPlayerRunStatus(bool isRunning)
	{
		runStatus.SetActive(isRunning);
	}

	public void OnRunDown()
	{
		// Press and release pass different values to playerSpeed: 0, 1, 1 on press and 1, 0, 1 on
		// release.
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().playerSpeed(0f, 1f, 1f);
	}

	public void OnRunUp()
	{
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().playerSpeed(1f, 0f, 1f);
	}

	void setHealth(float value)
	{
		health = value;
		healthBar.fillAmount = health / 100f;
	}
}

/*
 * Tracks a prey animal's health. getHit subtracts 25 when attacker is 0, doubled while
 * Variables.isAttackBuff is set, and 10 for any other attacker. At zero or below it calls die;
 * otherwise, after a hit from attacker 0, an animal with attackDamage above 0 strikes the player
 * back. Once isDead is set every later hit is ignored, and bodyBeingEaten finally removes the
 * body.
 */
using UnityEngine;

/// <summary>
/// A prey animal: loses health to the player's and companions' blows, may strike back at the player, dies once and can be eaten.
/// </summary>
public abstract class NPCAnimalController : MonoBehaviour
{
	public float health = 100f;
	public float attackDamage = 0f;

	bool isDead;

	public void getHit(int attacker, int companion)
	{
		if (isDead)
			return;
		float damage = 10f;
		if (attacker == 0)
		{
			// Example: from 100 health, four plain 25-point hits reach 0, while two buffed
			// 50-point hits do the same.
			damage = 25f;
			if (Variables.isAttackBuff)
				damage *= 2f;
		}
		health -= damage;
		// A killing blow never triggers strikeBack, because the two branches exclude each other.
		if (health <= 0f)
			die();
		else if (attacker == 0 && attackDamage > 0f)
			strikeBack();
	}

	public bool getDeathStatus()
	{
		return isDead;
	}

	public void bodyBeingEaten()
	{
		GameObject.FindWithTag("Manager").GetComponent<EventHandler>().healthCheck();
		// Destroy takes effect at the end of the frame, so the radar call after it still runs in
		// this call.
		Destroy(gameObject);
		GameObject.FindWithTag("radar").GetComponent<RadarNew>().setSearchFlag();
	}

	void strikeBack()
	{
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().getHit();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PREYATTACKSOUND);
		GameObject.FindWithTag("Manager").GetComponent<EventHandler>().playerHealthDown(attackDamage);
	}

	void die()
	{
		// Setting isDead first makes any later getHit return at once, so die runs only once.
		isDead = true;
		health = 0f;
		GetComponent<Animator>().SetBool("IsDeath", true);
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PREYDEATHSOUND);
		GameObject.FindWithTag("Manager").GetComponent<QuestManager>().updateQuest(name);
	}
}

/// <summary>
/// Run-time flags shared between scripts.
/// </summary>
public static class Variables
{
	public static int unlockedAnimal;
	public static bool animalUnlock;
	public static bool isAttackBuff;
	public static bool isAttackCage;
}

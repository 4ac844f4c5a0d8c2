/// <summary>
/// The special animals that can be unlocked.
/// </summary>
public static class AnimalManager
{
	public enum animals { STAG, LION, RHINO }
}

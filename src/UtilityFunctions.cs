/// <summary>
/// Small math helpers.
/// </summary>
public static class UtilityFunctions
{
	public static float scale(float fromMin, float fromMax, float toMin, float toMax, float value)
	{
		return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
	}
}

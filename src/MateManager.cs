using UnityEngine;

/// <summary>
/// The mate hint texts on the HUD.
/// </summary>
public class MateManager : MonoBehaviour
{
	public GameObject mateExperienceText;
	public GameObject mateFindText;
}

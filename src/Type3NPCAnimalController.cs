/// <summary>
/// A prey animal; see NPCAnimalController.
/// </summary>
public class Type3NPCAnimalController : NPCAnimalController
{
}

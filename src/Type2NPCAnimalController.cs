/// <summary>
/// A prey animal; see NPCAnimalController.
/// </summary>
public class Type2NPCAnimalController : NPCAnimalController
{
}

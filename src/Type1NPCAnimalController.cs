/// <summary>
/// A prey animal; see NPCAnimalController.
/// </summary>
public class Type1NPCAnimalController : NPCAnimalController
{
}

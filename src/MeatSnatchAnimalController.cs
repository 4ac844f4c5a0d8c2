/// <summary>
/// A prey animal; see NPCAnimalController.
/// </summary>
public class MeatSnatchAnimalController : NPCAnimalController
{
}

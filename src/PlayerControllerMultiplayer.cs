/// <summary>
/// The player of the "PlayerMulti" prefab; instance, setInstantCamera and the game music come from
/// PlayerController.
/// </summary>
public class PlayerControllerMultiplayer : PlayerController
{
}

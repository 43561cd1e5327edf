/// <summary>
/// Chooses between a freely moving camera and a fixed one.
/// </summary>
public enum ECameraMode
{
    FreeCameraMovement = 0,
    StaticCamera = 1,
}

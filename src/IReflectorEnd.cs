/// <summary>
/// Marks the end of the light beam; reaching it opens the emitter's door.
/// </summary>
public interface IReflectorEnd
{
}

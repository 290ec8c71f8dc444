/// <summary>
/// Marks the player for the triggers of hedges, levers and timed buttons.
/// </summary>
public interface IPlayer
{
}

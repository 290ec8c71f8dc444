/// <summary>
/// Marks a robot piece.
/// </summary>
public interface IReceptacleRobot
{
}

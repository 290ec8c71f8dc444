/// <summary>
/// Marks the deployed robot for robot plates and robot buttons.
/// </summary>
public interface IRobot
{
}

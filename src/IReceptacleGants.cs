/// <summary>
/// Marks the receptacle that holds the gloves.
/// </summary>
public interface IReceptacleGants
{
}

/// <summary>
/// Marks the receptacle that holds the watering can.
/// </summary>
public interface IReceptacleArrosoir
{
}

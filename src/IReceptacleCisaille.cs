/// <summary>
/// Marks the receptacle that holds the shears.
/// </summary>
public interface IReceptacleCisaille
{
}

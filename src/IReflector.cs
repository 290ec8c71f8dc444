/// <summary>
/// Marks a surface that reflects the light beam.
/// </summary>
public interface IReflector
{
}

/// <summary>
/// Marks what counts as a box for pushing and for pressure plates.
/// </summary>
public interface IBox
{
}

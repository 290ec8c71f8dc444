/// <summary>
/// Marks Liam's book, so the player outlines it when near.
/// </summary>
public interface IInterfaceLiamBook
{
}

/// <summary>
/// Marks an acorn; AcornTaking looks it up on the colliders around the player.
/// </summary>
public interface IAcorn
{
}

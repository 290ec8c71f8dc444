using UnityEngine;

/// <summary>
/// Scene-side holder linking a pickup object to its BookPage asset.
/// </summary>
public class BookPageCollectable : MonoBehaviour
{
    public BookPage pageData;  // Données de la page (numéro et image)
}

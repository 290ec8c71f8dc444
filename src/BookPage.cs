using UnityEngine;

/// <summary>
/// Each page is an asset; pageNumber decides its place in the book, not collection order.
/// </summary>
[CreateAssetMenu(fileName = "Nextbookpage", menuName = "LiamBook/BookPage", order = 1)]
public class BookPage : ScriptableObject
{
    public int pageNumber;       // Numéro de la page
    public Texture2D pageImage;  // Image de la page
}

using System.Collections.Generic;
using UnityEngine;

public class BookManager : MonoBehaviour
{
    // Liste pour stocker les pages collectées
    public List<BookPage> bookPages = new List<BookPage>();

    // Méthode pour ajouter une nouvelle page au livre
    public void AddPage(BookPage newPage)
    {
        // Adding the same BookPage asset again is ignored, so each page counts once.
        if (!bookPages.Contains(newPage)) // Assure que la page n'est pas déjà collectée
        {
            bookPages.Add(newPage);
            SortPages(); // Trie les pages après chaque ajout
        }
    }
    void Start()
    {
        SortPages();
    }

    // Méthode pour s'assurer que les pages sont dans l'ordre
    private void SortPages()
    {
        // Ascending by pageNumber; pages sharing a number keep no guaranteed order, since
        // List.Sort is unstable.
        bookPages.Sort((page1, page2) => page1.pageNumber.CompareTo(page2.pageNumber));
    }
}

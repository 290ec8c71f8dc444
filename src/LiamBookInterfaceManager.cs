using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// Drives the book panel: opening, closing and turning pages two at a time from the scene's
/// BookManager.
/// </summary>
public class LiamBookInterfaceManager : MonoBehaviour
{
    Button _quit;  
    Button _bookIcon;
    Button _rightButton;
    Button _leftButton;
    VisualElement _liamBookInterface;
    VisualElement _leftPage;
    VisualElement _rightPage;
    VisualElement _container;
    Label _texte;
    BookManager _bookManager;
    

    /// <summary>
    /// Index of the left-hand page in the sorted list; stepping by two from 0 keeps it even, giving
    /// spreads 0-1, 2-3 and so on.
    /// </summary>
    int _currentPageIndex = 0;

    void Start()
    {
        VisualElement root = GetComponent<UIDocument>().rootVisualElement;

        // Récupérer les éléments du VisualElement "LiamBookInterface"
        _liamBookInterface = root.Q<VisualElement>("LiamBookInterface");
        _bookIcon = root.Q<Button>("bookicon");
        _quit = root.Q<Button>("quit");
        _leftButton = root.Q<Button>("leftButton");
        _rightButton = root.Q<Button>("rightButton");
        _leftPage = root.Q<VisualElement>("leftpage");
        _rightPage = root.Q<VisualElement>("rightpage");
        _container = root.Q<VisualElement>("container");
        _texte = root.Q<Label>("instruction");

        // Ajouter un événement de clic au bouton _quit
        _quit.RegisterCallback<ClickEvent>(evt => OnQuitButtonClicked());
        _bookIcon.RegisterCallback<ClickEvent>(evt => OnBookIconClick());
        _leftButton.RegisterCallback<ClickEvent>(evt => OnLeftButtonClick());
        _rightButton.RegisterCallback<ClickEvent>(evt => OnRightButtonClick());

        // Initialisation du BookManager et affichage des pages
        _bookManager = FindObjectOfType<BookManager>();
        if (_bookManager != null)
        {
            DisplayPages();
        }
        else
        {
            Debug.LogError("BookManager non trouvé !");
        }
    }

// Méthode pour afficher les images des pages du livre
    private void DisplayPages()
    {
        // Supprimer l'image en forçant la mise à jour du backgroundImage
        _leftPage.style.backgroundImage = new StyleBackground((Texture2D)null); // Remet à null
        _rightPage.style.backgroundImage = new StyleBackground((Texture2D)null);

        // Afficher une couleur de fond personnalisée pour indiquer l'absence d'image
        _leftPage.style.backgroundColor = new StyleColor(new Color(0.5f, 0.25f, 0f)); // Marron
        _rightPage.style.backgroundColor = new StyleColor(new Color(0.5f, 0.25f, 0f)); // Marron

        if (_bookManager == null || _bookManager.bookPages.Count == 0)
        {
            return;
        }

        // _currentPageIndex indexes this sorted copy, not page numbers: pages 2, 5 and 9 at index
        // 0 show 2 and 5.
        var sortedPages = _bookManager.bookPages.OrderBy(p => p.pageNumber).ToList();

        // Affichage de la première page si le joueur n'a qu'une seule page
        if (sortedPages.Count == 1)
        {
            _leftPage.style.backgroundImage = new StyleBackground(sortedPages[0].pageImage);
            _rightPage.style.backgroundColor = new StyleColor(new Color(0.5f, 0.25f, 0f)); // Couleur de fond si pas d'image à droite
            return;
        }

        // Affichage des pages par paire
        int leftPageIndex = _currentPageIndex;
        int rightPageIndex = _currentPageIndex + 1;

        // Assignation de l'image à la page gauche
        if (leftPageIndex < sortedPages.Count)
        {
            _leftPage.style.backgroundImage = new StyleBackground(sortedPages[leftPageIndex].pageImage);
        }

        // Assignation de l'image à la page droite ou couleur de fond si pas d'image
        if (rightPageIndex < sortedPages.Count)
        {
            _rightPage.style.backgroundImage = new StyleBackground(sortedPages[rightPageIndex].pageImage);
        }
        else
        {
            _rightPage.style.backgroundColor = new StyleColor(new Color(0.5f, 0.25f, 0f)); // Couleur de fond pour page manquante
        }
    }


    /// <summary>
    /// Restores the icon, container and instruction label that OnBookIconClick hides.
    /// </summary>
    private void OnQuitButtonClicked()
    {
        _liamBookInterface.style.display = DisplayStyle.None;
        if (_bookIcon != null)
        {
            _bookIcon.style.display = DisplayStyle.Flex;
        }
        else
        {
            Debug.LogError("Le bouton de l'icône du livre est introuvable.");
        }
        if (_container != null)
        {
            _container.style.display = DisplayStyle.Flex;
        }
        if (_texte != null)
        {
            _texte.style.display = DisplayStyle.Flex;
        }
        
    }

    private void OnBookIconClick()
    {
        // Opening the book stops the alert on a PageCollector in the scene, when one exists.
        PageCollector pageCollector = FindObjectOfType<PageCollector>();
        if (pageCollector != null)
        {
            pageCollector.StopAlert(); // Appelle la méthode pour arrêter l'alerte
        }

        _liamBookInterface.style.display = DisplayStyle.Flex;
        if (_container != null)
        {
            _container.style.display = DisplayStyle.None;
        }
        if (_texte != null)
        {
            _texte.style.display = DisplayStyle.None;
        }
        if (_bookIcon != null)
        {
            _bookIcon.style.display = DisplayStyle.None;
        }
        DisplayPages();
    }

    // Méthode appelée lorsque le bouton de gauche est cliqué
    private void OnLeftButtonClick()
    {
        // Turning back from 0 is refused, so the index never goes negative.
        if (_currentPageIndex > 0)
        {
            _currentPageIndex -= 2; // Décaler d'une double-page vers la gauche
            DisplayPages();
        }
    }

    // Méthode appelée lorsque le bouton de droite est cliqué
    private void OnRightButtonClick()
    {
        // Turns only if the next spread's left page exists: with 5 pages the index goes 0, 2, 4
        // and stops.
        if (_currentPageIndex + 2 < _bookManager.bookPages.Count)
        {
            _currentPageIndex += 2; // Décaler d'une double-page vers la droite
            DisplayPages();
        }
    }
}

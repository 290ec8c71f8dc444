using UnityEngine;
using UnityEngine.UIElements;

public class LiamBookCollector : MonoBehaviour
{
    [SerializeField] private float detectionRadius = 2f; // Rayon de détection pour les livres
    [SerializeField] private Color detectionZoneColor = Color.cyan; // Couleur pour visualiser le rayon
    [SerializeField] private LayerMask bookLayer; // Couche pour filtrer les objets Book uniquement
    /// <summary>
    /// Static, so it is shared by every instance and outlives this object; only CollectBook sets
    /// it, always to true.
    /// </summary>
    public static bool HaveBook;  // Indique si le joueur possède le livre

    private GameObject _detectedBook; // Objet de livre détecté
    private PlayerControls _controls; // Contrôles d'input pour activer l'action
    private VisualElement _bookIconButton; // Référence au bouton d'icône dans l'UI
    private VisualElement _liamBookInterface; // Référence à l'interface du livre dans l'UI

    [SerializeField] private ParticleSystem disparitionParticles;

    void Awake()
    {
        _controls = new PlayerControls(); // Initialiser les contrôles
    }

    void OnEnable()
    {
        // Liaison de l'action "Use" pour capturer un livre quand détecté
        _controls.Player.Use.performed += OnUsePerformed;
        _controls.Enable();
    }

    void OnDisable()
    {
        // Déliaison de l'action lorsque le script est désactivé
        _controls.Player.Use.performed -= OnUsePerformed;
        _controls.Disable();
    }

    // Méthode appelée lorsque l'action "Use" est exécutée
    private void OnUsePerformed(UnityEngine.InputSystem.InputAction.CallbackContext context)
    {
        if (_detectedBook != null) // S'il y a un livre détecté
        {
            CollectBook(); // Collecter le livre
        }
    }

    /// <summary>
    /// Runs every frame so _detectedBook matches the current overlap when Use fires; walking out of
    /// range clears it.
    /// </summary>
    void Update()
    {
        DetectBook();
    }

    private void DetectBook()
    {
        // Détection des objets dans la couche des livres
        Collider[] detectedObjects = Physics.OverlapSphere(transform.position, detectionRadius, bookLayer);

        if (detectedObjects.Length > 0)
        {
            // With several books in range the first collider returned is taken; OverlapSphere
            // gives no distance order.
            _detectedBook = detectedObjects[0].gameObject; // Prend le premier livre détecté
        }
        else
        {
            _detectedBook = null; // Pas de livre détecté
        }
    }

    /// <summary>
    /// Particles are spawned from the book's position and rotation before Destroy removes the
    /// object.
    /// </summary>
    private void CollectBook()
    {
        HaveBook = true; // Le joueur a maintenant le livre
        ShowBookIcon(); // Affiche l'icône du livre dans l'interface
        Instantiate(disparitionParticles, _detectedBook.transform.position, _detectedBook.transform.rotation);
        Destroy(_detectedBook); // Détruire l'objet du livre détecté
    }

    /// <summary>
    /// Both elements must exist in this object's UIDocument; the icon is shown and the book panel
    /// stays hidden until the icon is clicked.
    /// </summary>
    private void ShowBookIcon()
    {
        // Récupère la racine de l'interface utilisateur
        VisualElement root = GetComponent<UIDocument>().rootVisualElement;

        // Récupérer les éléments UI nécessaires
        _bookIconButton = root.Q<VisualElement>("bookicon"); // Assure-toi que le nom est exactement le même dans UIDocument
        // Q matches by element name; a mismatch returns null and leads to the error below instead
        // of showing anything.
        _liamBookInterface = root.Q<VisualElement>("LiamBookInterface");

        if (_bookIconButton != null && _liamBookInterface != null)
        {
            // Afficher l'icône du livre
            _bookIconButton.style.display = DisplayStyle.Flex;

            // Masquer l'interface du livre au départ
            _liamBookInterface.style.display = DisplayStyle.None;

            // Ajouter un événement de clic pour l'icône du livre
            _bookIconButton.RegisterCallback<ClickEvent>(evt => OnBookIconClick());
        }
        else
        {
            // Affiche une erreur dans la console Unity si les éléments UI sont introuvables
            Debug.LogError("Les éléments 'bookIconButton' ou 'LiamBookInterface' n'ont pas été trouvés dans l'UI.");
        }
    }

    /// <summary>
    /// Swaps the icon for the open book panel.
    /// </summary>
    private void OnBookIconClick()
    {
        // Lorsque l'icône est cliquée, masquer l'icône et afficher l'interface du livre
        _bookIconButton.style.display = DisplayStyle.None;
        _liamBookInterface.style.display= DisplayStyle.Flex;
    }

    private void OnDrawGizmosSelected()
    {
        // Couleur pour le Gizmo
        Gizmos.color = detectionZoneColor;
        
        // Dessiner une sphère au niveau du collider pour voir sa zone de détection
        Gizmos.DrawWireSphere(transform.position, detectionRadius);
    }
}

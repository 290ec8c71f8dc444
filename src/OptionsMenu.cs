/*
 * In-game pause menu: the Menu input toggles a button panel and freezes or resumes time through
 * Time.timeScale, while _isMenuOpen records which of the two the next toggle should do. From the
 * panel, resume closes it, options swaps to the settings panel, and quit returns to the main menu
 * scene. Input is created in Awake but enabled only in OnEnable, after the UI elements have been
 * looked up and their clicks hooked.
 */
using UnityEngine;
using UnityEngine.UIElements;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class OptionsMenu : MonoBehaviour
{
    private VisualElement _boutonReprendre;
    private VisualElement _boutonOptions;
    private VisualElement _boutonQuitter;
    private VisualElement _buttonsVisualElement;
    private VisualElement _buttonCloseSettings;
    private VisualElement _menuParametres;
    private PlayerControls _controls;
    private bool _isMenuOpen = false;

    private void Awake()
    {
        _controls = new PlayerControls();
        _controls.Menu.Menu.performed += ctx => ToggleMenu();
    }

    private void OnEnable()
    {
        var root = GetComponent<UIDocument>().rootVisualElement;

        _boutonReprendre = root.Q<Button>("Reprendre");
        _boutonOptions = root.Q<Button>("Options");
        _boutonQuitter = root.Q<Button>("Quitter");
        _menuParametres = root.Q<VisualElement>("menuParameters");
        _buttonCloseSettings = root.Q<VisualElement>("closeSettings");
        _buttonsVisualElement = root.Q("menuOptions");

        if (_boutonReprendre != null)
            _boutonReprendre.RegisterCallback<ClickEvent>(evt => MenuClosed());

        if (_boutonQuitter != null)
            _boutonQuitter.RegisterCallback<ClickEvent>(evt => QuitGame());

        if (_boutonOptions != null) 
            _boutonOptions.RegisterCallback<ClickEvent>(evt => SettingsOpen());

        if (_buttonCloseSettings != null) 
            _buttonCloseSettings.RegisterCallback<ClickEvent>(evt => SettingsClosed());
      
        _controls.Enable();
    }

    private void OnDisable()
    {
        _controls.Disable();
    }

    private void ToggleMenu()
    {
        if (_isMenuOpen)
        {
            MenuClosed();
        }
        else
        {
            MenuOpened();
        }
    }

    private void MenuOpened()
    {
        // Afficher le container du menu
        _buttonsVisualElement.style.display = DisplayStyle.Flex;

        // Mettre le jeu en pause
        Time.timeScale = 0f;

        // Changer l'état du menu
        _isMenuOpen = true;
    }

    public void MenuClosed()
    {
        // Masquer le conteneur du menu
        _buttonsVisualElement.style.display = DisplayStyle.None;

        // Reprendre le jeu
        Time.timeScale = 1f;

        // Changer l'état du menu
        _isMenuOpen = false;
    }

    private void QuitGame()
    {
        // Time.timeScale is global and survives scene loads, so it is reset here or the main menu
        // would start frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }

    private void SettingsOpen()
    {
        // Swaps the button panel for the settings panel; time stays frozen and _isMenuOpen is left
        // as it was.
        Time.timeScale = 0f;
        _buttonsVisualElement.style.display = DisplayStyle.None;
        _menuParametres.style.display = DisplayStyle.Flex;
    }

    private void SettingsClosed()
    {
        // Reuses MenuOpened to show the button panel again, keep time frozen and mark the menu
        // open, then hides the settings panel.
        MenuOpened();
        _menuParametres.style.display = DisplayStyle.None;
    }
}

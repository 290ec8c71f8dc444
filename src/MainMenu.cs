/*
 * Main menu built with UI Toolkit: on enable it looks up named elements in the UIDocument and
 * hooks click callbacks that load the level scene, quit, or swap between the main panel and the
 * options panel by toggling their display style.
 */
using UnityEngine;
using UnityEngine.UIElements;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{   
    private VisualElement _MainMenu;
    private VisualElement _StartButton;
    private VisualElement _ExitButton;
    private VisualElement _OptionsButton;
    private VisualElement _OptionsMenu;
    private VisualElement _buttonCloseSettings;

    private void OnEnable()
    {
        var root = GetComponent<UIDocument>().rootVisualElement;

        // Q returns null when no element matches, which is why each callback below is registered
        // only for a found element.
        _MainMenu = root.Q("MainMenu");
        _StartButton = root.Q<Button>("commencer");
        _OptionsButton = root.Q<Button>("options");
        _ExitButton = root.Q<Button>("quitter");
        _buttonCloseSettings = root.Q<VisualElement>("closeSettings");
        _OptionsMenu = root.Q<VisualElement>("menuParameters");

        // Gestion des boutons
        if (_StartButton != null) _StartButton.RegisterCallback<ClickEvent>(evt => StartGame());
        if (_OptionsButton != null) _OptionsButton.RegisterCallback<ClickEvent>(evt => OpenOptionsMenu());
        if (_buttonCloseSettings != null) _buttonCloseSettings.RegisterCallback<ClickEvent>(evt => ClosedOptionsMenu());
        if (_ExitButton != null) _ExitButton.RegisterCallback<ClickEvent>(evt => QuitGame());
    }

    private void StartGame()
    {
        // Loading by name requires this scene to be listed in the build settings.
        SceneManager.LoadScene("LevelDesign");
    }

    private void OpenOptionsMenu()
    {
        _OptionsMenu.style.display = DisplayStyle.Flex;
        _MainMenu.style.display = DisplayStyle.None;

    }

    private void ClosedOptionsMenu()
    {
        _OptionsMenu.style.display = DisplayStyle.None;
        _MainMenu.style.display = DisplayStyle.Flex;
    }

    private void QuitGame()
    {
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }
}

/*
 * Holds the game's input actions in three groups, each built with its keyboard bindings when a
 * PlayerControls is made. Separate instances therefore never share actions. Enable and Disable
 * walk the list from Actions, which names all ten actions. An action added to a group but not to
 * that list is never enabled.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The wrapper the Input System generates from the project's input actions, written plainly: each
/// instance has its own actions, bound to the keyboard.
/// </summary>
public class PlayerControls
{
    /// <summary>
    /// Readonly, so each group stays the one whose actions Actions lists.
    /// </summary>
    public readonly PlayerActions Player = new PlayerActions();
    public readonly CameraActions Camera = new CameraActions();
    public readonly MenuActions Menu = new MenuActions();

    public void Enable()
    {
        foreach (InputAction action in Actions())
        {
            action.Enable();
        }
    }

    public void Disable()
    {
        foreach (InputAction action in Actions())
        {
            action.Disable();
        }
    }

    /// <summary>
    /// Builds a new array on every call; Enable and Disable don't depend on its order.
    /// </summary>
    private InputAction[] Actions()
    {
        return new[]
        {
            Player.Move, Player.Use, Player.ToolUse, Player.Cisaille, Player.Arrosoir, Player.Gants, Player.Robot,
            Camera.RotateLeft, Camera.RotateRight, Menu.Menu
        };
    }

    public class PlayerActions
    {
        public readonly InputAction Move = new InputAction("Move");
        public readonly InputAction Use = new InputAction("Use", binding: "<Keyboard>/e");
        public readonly InputAction ToolUse = new InputAction("ToolUse", binding: "<Keyboard>/r");
        public readonly InputAction Cisaille = new InputAction("Cisaille", binding: "<Keyboard>/1");
        public readonly InputAction Arrosoir = new InputAction("Arrosoir", binding: "<Keyboard>/2");
        public readonly InputAction Gants = new InputAction("Gants", binding: "<Keyboard>/3");
        public readonly InputAction Robot = new InputAction("Robot", binding: "<Keyboard>/4");

        public PlayerActions()
        {
            // The composite turns four keys into one vector: W alone reads (0, 1), A alone (-1,
            // 0), and opposite keys cancel.
            Move.AddCompositeBinding("2DVector")
                .With("Up", "<Keyboard>/w")
                .With("Down", "<Keyboard>/s")
                .With("Left", "<Keyboard>/a")
                .With("Right", "<Keyboard>/d");
        }
    }

    public class CameraActions
    {
        public readonly InputAction RotateLeft = new InputAction("RotateLeft", binding: "<Keyboard>/leftArrow");
        public readonly InputAction RotateRight = new InputAction("RotateRight", binding: "<Keyboard>/rightArrow");
    }

    public class MenuActions
    {
        public readonly InputAction Menu = new InputAction("Menu", binding: "<Keyboard>/escape");
    }
}

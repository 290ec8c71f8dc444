// Stand-in for Unity's legacy Input class and the Input System package (actions, the mouse): not
// Unity's code. Keys come from Host.Press and Host.Release, the pointer from Host.Point and Host.Click.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        Y,
        F
    }

    public static class Input
    {
        public static Vector3 mousePosition => Host.pointer;

        public static bool GetKeyDown(KeyCode key) => Host.pressed.Contains(key.ToString().ToLowerInvariant());

        public static bool GetMouseButtonDown(int button) => button == 0 && Host.pressed.Contains(Host.LeftButton);
    }
}

namespace UnityEngine.InputSystem
{
    /// <summary>A button action bound to one key, or a 2D vector of four keys.</summary>
    public class InputAction
    {
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();
        private readonly string _key;
        private readonly Dictionary<string, string> _parts = new Dictionary<string, string>();
        private Vector2 _value;

        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name = null, string binding = null) => _key = Key(binding);

        private static string Key(string binding) => binding?.Substring(binding.IndexOf('/') + 1);

        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax(this);

        public void Enable()
        {
            if (!enabledActions.Contains(this))
            {
                enabledActions.Add(this);
            }
        }

        public void Disable()
        {
            enabledActions.Remove(this);
            if (_value.x != 0 || _value.y != 0)
            {
                _value = Vector2.zero;
                Host.Guard(() => canceled?.Invoke(new CallbackContext(Vector2.zero)));
            }
        }

        internal static void Send(string key)
        {
            foreach (InputAction action in enabledActions.ToList().Where(a => enabledActions.Contains(a)))
            {
                if (action._key == key && Host.held.Contains(key))
                {
                    Host.Guard(() => action.performed?.Invoke(new CallbackContext(1f)));
                }
                else if (action._parts.ContainsValue(key))
                {
                    action.Move();
                }
            }
        }

        private void Move()
        {
            float Held(string part) => Host.held.Contains(_parts[part]) ? 1 : 0;
            var value = new Vector2(Held("Right") - Held("Left"), Held("Up") - Held("Down"));
            if (value.x != 0 && value.y != 0)
            {
                value = new Vector2(value.x / MathF.Sqrt(2), value.y / MathF.Sqrt(2));
            }
            if (value.x == _value.x && value.y == _value.y)
            {
                return;
            }
            _value = value;
            var context = new CallbackContext(value);
            Host.Guard(() => (value.x == 0 && value.y == 0 ? canceled : performed)?.Invoke(context));
        }

        public struct CompositeSyntax
        {
            private readonly InputAction _action;

            internal CompositeSyntax(InputAction action) => _action = action;

            public CompositeSyntax With(string name, string binding)
            {
                _action._parts[name] = Key(binding);
                return this;
            }
        }

        public struct CallbackContext
        {
            private readonly object _value;

            internal CallbackContext(object value) => _value = value;

            public TValue ReadValue<TValue>() where TValue : struct => (TValue)_value;
        }
    }

    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();
        public ButtonControl leftButton { get; } = new ButtonControl();
        public Vector2Control position { get; } = new Vector2Control();
    }

    public class ButtonControl
    {
        public bool wasPressedThisFrame => Host.pressed.Contains(Host.LeftButton);
    }

    public class Vector2Control
    {
        public Vector2 ReadValue() => new Vector2(Host.pointer.x, Host.pointer.y);
    }
}

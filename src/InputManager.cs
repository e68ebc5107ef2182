/*
 * Tracks held state and one-frame press and release edges for a fixed set of keys and the left
 * mouse button, fed by SFML window events. Initialize hooks the window events and registers the
 * tracked inputs. The handlers set the held flag and raise a down or up flag on each real change,
 * and Update clears all down and up flags. Queries only work for inputs registered in Initialize.
 */
using System.Collections.Generic;
using SFML.Graphics;
using SFML.Window;

// Handles keyboard and mouse inputs
public class InputManager
{
    private static InputManager instance;
    public static InputManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new InputManager();
            }
            return instance;
        }
    }


    Dictionary<Keyboard.Key, bool> pressedKeys = new Dictionary<Keyboard.Key, bool>();
    Dictionary<Keyboard.Key, bool> keysUpThisFrame = new Dictionary<Keyboard.Key, bool>();
    Dictionary<Keyboard.Key, bool> keysDownThisFrame = new Dictionary<Keyboard.Key, bool>();
    Dictionary<Mouse.Button, bool> pressedButtons = new Dictionary<Mouse.Button, bool>();
    Dictionary<Mouse.Button, bool> buttonsUpThisFrame = new Dictionary<Mouse.Button, bool>();
    Dictionary<Mouse.Button, bool> buttonsDownThisFrame = new Dictionary<Mouse.Button, bool>();

    private InputManager()
    {

    }

    /// <summary>
    /// Must run once before any query, since it fills every dictionary with the same tracked
    /// inputs; a second call throws on the duplicate Add.
    /// </summary>
    public void Initialize(RenderWindow window)
    {
        window.KeyPressed += OnKeyPressed;
        window.KeyReleased += OnKeyReleased;
        window.MouseButtonPressed += OnButtonPressed;
        window.MouseButtonReleased += OnButtonReleased;
        pressedKeys.Add(Keyboard.Key.W, false);
        pressedKeys.Add(Keyboard.Key.A, false);
        pressedKeys.Add(Keyboard.Key.S, false);
        pressedKeys.Add(Keyboard.Key.D, false);
        pressedKeys.Add(Keyboard.Key.F, false);
        pressedKeys.Add(Keyboard.Key.F11, false);
        pressedKeys.Add(Keyboard.Key.Escape, false);
        pressedButtons.Add(Mouse.Button.Left, false);

        foreach (var key in pressedKeys.Keys)
        {
            keysUpThisFrame[key] = false;
            keysDownThisFrame[key] = false;
        }

        foreach (Mouse.Button button in pressedButtons.Keys)
        {
            buttonsUpThisFrame[button] = false;
            buttonsDownThisFrame[button] = false;
        }
    }

    /// <summary>
    /// Hooks the same handlers on the game window. Each handler acts only when the state actually
    /// changes, so a second invocation for the same event changes nothing.
    /// </summary>
    public void AssignEvents()
    {
        Game.Instance.window.KeyPressed += OnKeyPressed;
        Game.Instance.window.KeyReleased += OnKeyReleased;
        Game.Instance.window.MouseButtonPressed += OnButtonPressed;
        Game.Instance.window.MouseButtonReleased += OnButtonReleased;
    }

    /// <summary>
    /// Clears only the edge flags, never the held state, so a down or up flag raised by a handler
    /// stays visible until the next call here.
    /// </summary>
    public void Update(float deltaTime)
    {
        foreach (var key in keysUpThisFrame)
        {
            keysUpThisFrame[key.Key] = false;
        }

        foreach (var key in keysDownThisFrame)
        {
            keysDownThisFrame[key.Key] = false;
        }

        foreach (Mouse.Button button in buttonsUpThisFrame.Keys)
        {
            buttonsUpThisFrame[button] = false;
        }

        foreach (Mouse.Button button in buttonsDownThisFrame.Keys)
        {
            buttonsDownThisFrame[button] = false;
        }
    }

    private void OnKeyReleased(object sender, KeyEventArgs e)
    {
        if (pressedKeys.ContainsKey(e.Code) && pressedKeys[e.Code] == true)
        {
            keysUpThisFrame[e.Code] = true;
            pressedKeys[e.Code] = false;
        }
    }

    /// <summary>
    /// Acts only when the key was up, so repeated KeyPressed events while a key is held do not
    /// raise the down flag again; keys not registered in Initialize are ignored.
    /// </summary>
    private void OnKeyPressed(object sender, KeyEventArgs e)
    {
        if (pressedKeys.ContainsKey(e.Code) && pressedKeys[e.Code] == false)
        {
            keysDownThisFrame[e.Code] = true;
            pressedKeys[e.Code] = true;
        }
    }

    private void OnButtonReleased(object sender, MouseButtonEventArgs e)
    {
        if (pressedButtons.ContainsKey(e.Button) && pressedButtons[e.Button] == true)
        {
            buttonsUpThisFrame[e.Button] = true;
            pressedButtons[e.Button] = false;
        }
    }

    private void OnButtonPressed(object sender, MouseButtonEventArgs e)
    {
        if (pressedButtons.ContainsKey(e.Button) && pressedButtons[e.Button] == false)
        {
            buttonsDownThisFrame[e.Button] = true;
            pressedButtons[e.Button] = true;
        }
    }

    /// <summary>
    /// Indexes directly, so asking about a key not registered in Initialize throws
    /// KeyNotFoundException; the other five queries behave the same way.
    /// </summary>
    public bool GetKeyPressed(Keyboard.Key key)
    {
        return pressedKeys[key];
    }

    public bool GetKeyDown(Keyboard.Key key)
    {
        return keysDownThisFrame[key];
    }

    public bool GetKeyUp(Keyboard.Key key)
    {
        return keysUpThisFrame[key];
    }

    public bool GetButtonPressed(Mouse.Button button)
    {
        return pressedButtons[button];
    }

    public bool GetButtonDown(Mouse.Button button)
    {
        return buttonsDownThisFrame[button];
    }

    public bool GetButtonUp(Mouse.Button button)
    {
        return buttonsUpThisFrame[button];
    }
}

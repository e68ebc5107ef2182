using System;
using System.Reflection;
using SFML.System;
using SFML.Window;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Sets the game up once, as Game.Run does, and drives it through its own handlers and frames.
/// </summary>
public static class TestGame
{
    public static Game Game
    {
        get
        {
            if (Game.Instance.window == null)
                Game.Instance.Initialize();
            return Game.Instance;
        }
    }

    public static float Width => Game.window.Size.X;
    public static float Height => Game.window.Size.Y;

    public static void Frames(int count, float t = 1 / 60f)
    {
        for (int i = 0; i < count; i++)
            Game.Frame(t);
    }

    /// <summary>Releases the left button over a point, through the HUD's own handler, then draws a frame.</summary>
    public static void Click(float x, float y)
    {
        Game.hud.Window_MouseButtonReleased(null, new MouseButtonEventArgs { Button = Mouse.Button.Left, X = (int)x, Y = (int)y });
        Frames(1);
    }

    static void Input(string handler, EventArgs e)
    {
        typeof(InputManager).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(InputManager.Instance, new object[] { null, e });
    }

    public static void Press(Keyboard.Key key) => Input("OnKeyPressed", new KeyEventArgs { Code = key });
    public static void Release(Keyboard.Key key) => Input("OnKeyReleased", new KeyEventArgs { Code = key });
    public static void PressLeft() => Input("OnButtonPressed", new MouseButtonEventArgs { Button = Mouse.Button.Left });
    public static void ReleaseLeft() => Input("OnButtonReleased", new MouseButtonEventArgs { Button = Mouse.Button.Left });

    /// <summary>Starts a game the way the HUD's last story page and endless-mode button do.</summary>
    public static Game Start(bool infinityMode = false)
    {
        foreach (Keyboard.Key key in new[] { Keyboard.Key.W, Keyboard.Key.A, Keyboard.Key.S, Keyboard.Key.D })
            Release(key);
        ReleaseLeft();
        Game.difficulty = 1;
        Game.hud.currentMenu = HUD.Menus.NoMenuOpen;
        Game.ResetGame(infinityMode);
        Frames(1);
        return Game;
    }

    /// <summary>Points the mouse at a spot of the map, seen through the game view centred on the player.</summary>
    public static void AimAt(Vector2f target)
    {
        Vector2f offset = target - Game.player.Position;
        Mouse.SetPosition(new Vector2i((int)(Width / 2 + offset.X), (int)(Height / 2 + offset.Y)), Game.window);
    }
}

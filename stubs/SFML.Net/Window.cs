// This project's replacement for SFML.Net over Debian's CSFML 2.5: the SFML.Window types the game calls.
using System;
using System.Runtime.InteropServices;
using SFML.System;

namespace SFML.Window
{
    public static class Keyboard
    {
        // CSFML's key numbers; only the keys the game names are listed.
        public enum Key
        {
            A = 0,
            D = 3,
            F = 5,
            S = 18,
            W = 22,
            Escape = 36,
            F11 = 95,
        }
    }

    public static class Mouse
    {
        /// <summary>
        /// Lacks SFML.Net's XButton1, XButton2 and ButtonCount; the three kept have the same values
        /// there.
        /// </summary>
        public enum Button
        {
            Left,
            Right,
            Middle,
        }

        public static bool IsButtonPressed(Button button) => sfMouse_isButtonPressed(button) != 0;

        public static Vector2i GetPosition(SFML.Graphics.RenderWindow relativeTo) => sfMouse_getPositionRenderWindow(relativeTo.handle);

        public static void SetPosition(Vector2i position, SFML.Graphics.RenderWindow relativeTo) => sfMouse_setPositionRenderWindow(position, relativeTo.handle);

        [DllImport("csfml-window")] static extern int sfMouse_isButtonPressed(Button button);
        [DllImport("csfml-graphics")] static extern Vector2i sfMouse_getPositionRenderWindow(nint window);
        [DllImport("csfml-graphics")] static extern void sfMouse_setPositionRenderWindow(Vector2i position, nint window);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VideoMode
    {
        public uint Width;
        public uint Height;
        public uint BitsPerPixel;

        public VideoMode(uint width, uint height)
        {
            Width = width;
            Height = height;
            BitsPerPixel = 32;
        }

        public static VideoMode DesktopMode => sfVideoMode_getDesktopMode();

        [DllImport("csfml-window")] static extern VideoMode sfVideoMode_getDesktopMode();
    }

    [Flags]
    public enum Styles
    {
        None = 0,
        Titlebar = 1,
        Resize = 2,
        Close = 4,
        Fullscreen = 8,
        Default = Titlebar | Resize | Close,
    }

    public class KeyEventArgs : EventArgs
    {
        /// <summary>
        /// Carries only the key code; SFML.Net's KeyEventArgs also has Alt, Control, Shift and
        /// System.
        /// </summary>
        public Keyboard.Key Code;
    }

    public class MouseButtonEventArgs : EventArgs
    {
        public Mouse.Button Button;
        public int X;
        public int Y;
    }

    public class MouseMoveEventArgs : EventArgs
    {
        public int X;
        public int Y;
    }

    public class SizeEventArgs : EventArgs
    {
        public uint Width;
        public uint Height;
    }
}

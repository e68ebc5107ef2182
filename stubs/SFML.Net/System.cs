// This project's replacement for SFML.Net over Debian's CSFML 2.5: the SFML.System types the game calls.
using System.Runtime.InteropServices;

namespace SFML.System
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2f
    {
        public float X;
        public float Y;

        public Vector2f(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2f operator +(Vector2f a, Vector2f b) => new Vector2f(a.X + b.X, a.Y + b.Y);
        public static Vector2f operator -(Vector2f a, Vector2f b) => new Vector2f(a.X - b.X, a.Y - b.Y);
        public static Vector2f operator *(Vector2f v, float f) => new Vector2f(v.X * f, v.Y * f);
        /// <summary>
        /// Gives "(X, Y)", unlike SFML.Net, whose Vector2f.ToString gives "[Vector2f] X(..) Y(..)".
        /// </summary>
        public override string ToString() => "(" + X + ", " + Y + ")";
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2i
    {
        public int X;
        public int Y;

        public Vector2i(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2u
    {
        public uint X;
        public uint Y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Time
    {
        private long microseconds;

        public float AsSeconds() => microseconds / 1000000f;
    }

    public class Clock
    {
        /// <summary>
        /// Nothing here frees this clock, unlike SFML.Net, whose Clock is disposable and destroys
        /// it.
        /// </summary>
        private readonly nint handle = sfClock_create();

        public Time Restart() => sfClock_restart(handle);

        [DllImport("csfml-system")] static extern nint sfClock_create();
        [DllImport("csfml-system")] static extern Time sfClock_restart(nint clock);
    }
}

// This project's replacement for SFML.Net over Debian's CSFML 2.5: the SFML.Graphics types the game calls.
// Position, origin, scale and rotation are kept here and handed to CSFML as a transform at draw time.
using System;
using System.Runtime.InteropServices;
using SFML.System;
using SFML.Window;

namespace SFML.Graphics
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Color
    {
        public byte R, G, B, A;

        public Color(byte r, byte g, byte b, byte a = 255)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color White = new Color(255, 255, 255);
        public static readonly Color Red = new Color(255, 0, 0);
        public static readonly Color Green = new Color(0, 255, 0);
        public static readonly Color Blue = new Color(0, 0, 255);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FloatRect
    {
        public float Left, Top, Width, Height;

        public FloatRect(float left, float top, float width, float height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// A negative width or height makes this contain no point in this stub, unlike SFML.Net,
        /// which takes the smaller and larger edge in either order.
        /// </summary>
        public bool Contains(float x, float y) => x >= Left && x < Left + Width && y >= Top && y < Top + Height;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IntRect
    {
        public int Left, Top, Width, Height;

        public IntRect(int left, int top, int width, int height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        /// <summary>True when the two rectangles share an area; touching edges do not count.</summary>
        public bool Intersects(IntRect other) =>
            Math.Max(Left, other.Left) < Math.Min(Left + Width, other.Left + other.Width)
            && Math.Max(Top, other.Top) < Math.Min(Top + Height, other.Top + other.Height);
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct RenderStates
    {
        // sfBlendAlpha: SrcAlpha, OneMinusSrcAlpha, Add for colour; One, OneMinusSrcAlpha, Add for alpha.
        public int colorSrc, colorDst, colorEquation, alphaSrc, alphaDst, alphaEquation;
        public float m0, m1, m2, m3, m4, m5, m6, m7, m8;
        public nint texture, shader;
    }

    public abstract class Transformable
    {
        internal nint handle;
        public Vector2f Position;
        public Vector2f Origin;
        public Vector2f Scale = new Vector2f(1, 1);
        public float Rotation;

        ~Transformable() => Destroy();

        internal abstract void Destroy();
        internal abstract void DrawOn(nint window, ref RenderStates states);
        internal abstract FloatRect LocalBounds { get; }

        internal RenderStates States()
        {
            float angle = -Rotation * MathF.PI / 180f;
            float cos = MathF.Cos(angle), sin = MathF.Sin(angle);
            float sxc = Scale.X * cos, syc = Scale.Y * cos, sxs = Scale.X * sin, sys = Scale.Y * sin;
            return new RenderStates
            {
                colorSrc = 6, colorDst = 7, alphaSrc = 1, alphaDst = 7,
                m0 = sxc, m1 = sys, m2 = -Origin.X * sxc - Origin.Y * sys + Position.X,
                m3 = -sxs, m4 = syc, m5 = Origin.X * sxs - Origin.Y * syc + Position.Y,
                m8 = 1,
            };
        }

        public FloatRect GetGlobalBounds()
        {
            RenderStates s = States();
            FloatRect r = LocalBounds;
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (var (x, y) in new[] { (r.Left, r.Top), (r.Left + r.Width, r.Top), (r.Left, r.Top + r.Height), (r.Left + r.Width, r.Top + r.Height) })
            {
                float tx = s.m0 * x + s.m1 * y + s.m2, ty = s.m3 * x + s.m4 * y + s.m5;
                minX = Math.Min(minX, tx); maxX = Math.Max(maxX, tx);
                minY = Math.Min(minY, ty); maxY = Math.Max(maxY, ty);
            }
            return new FloatRect(minX, minY, maxX - minX, maxY - minY);
        }
    }

    public class Texture
    {
        internal nint handle;

        public Texture(string fileName)
        {
            handle = sfTexture_createFromFile(fileName, 0);
            // SFML.Net throws LoadingFailedException on a failed load; this stub throws a plain
            // Exception.
            if (handle == 0)
                throw new Exception("Failed to load texture " + fileName);
        }

        public Texture(uint width, uint height)
        {
            // A failed create leaves a zero handle in this stub, whereas SFML.Net throws.
            handle = sfTexture_create(width, height);
        }

        ~Texture() => sfTexture_destroy(handle);

        public Vector2u Size => sfTexture_getSize(handle);

        [DllImport("csfml-graphics")] static extern nint sfTexture_createFromFile(string file, nint area);
        [DllImport("csfml-graphics")] static extern nint sfTexture_create(uint width, uint height);
        [DllImport("csfml-graphics")] static extern void sfTexture_destroy(nint texture);
        [DllImport("csfml-graphics")] static extern Vector2u sfTexture_getSize(nint texture);
    }

    public class Sprite : Transformable
    {
        private Texture texture;

        public Sprite(Texture texture)
        {
            handle = sfSprite_create();
            Texture = texture;
        }

        public Texture Texture
        {
            get => texture;
            set
            {
                texture = value;
                // A null texture throws NullReferenceException in this stub, while SFML.Net passes
                // a null pointer and the sprite loses its texture.
                sfSprite_setTexture(handle, value.handle, 0);
            }
        }

        public IntRect TextureRect
        {
            set => sfSprite_setTextureRect(handle, value);
        }

        internal override FloatRect LocalBounds => sfSprite_getLocalBounds(handle);
        internal override void Destroy() => sfSprite_destroy(handle);
        internal override void DrawOn(nint window, ref RenderStates states) => RenderWindow.sfRenderWindow_drawSprite(window, handle, ref states);

        [DllImport("csfml-graphics")] static extern nint sfSprite_create();
        [DllImport("csfml-graphics")] static extern void sfSprite_destroy(nint sprite);
        [DllImport("csfml-graphics")] static extern void sfSprite_setTexture(nint sprite, nint texture, int resetRect);
        [DllImport("csfml-graphics")] static extern void sfSprite_setTextureRect(nint sprite, IntRect rect);
        [DllImport("csfml-graphics")] static extern FloatRect sfSprite_getLocalBounds(nint sprite);
    }

    public class Font
    {
        /// <summary>
        /// Font has no finalizer here, so the native font is never destroyed, unlike SFML.Net's
        /// Font, which frees it on Dispose or finalization.
        /// </summary>
        internal nint handle;

        public Font(string fileName)
        {
            handle = sfFont_createFromFile(fileName);
            if (handle == 0)
                throw new Exception("Failed to load font " + fileName);
        }

        [DllImport("csfml-graphics")] static extern nint sfFont_createFromFile(string file);
    }

    public class Text : Transformable
    {
        private string displayedString;
        private readonly Font font;

        public Text(string text, Font font, uint characterSize = 30)
        {
            handle = sfText_create();
            this.font = font;
            sfText_setFont(handle, font.handle);
            sfText_setCharacterSize(handle, characterSize);
            DisplayedString = text;
        }

        public string DisplayedString
        {
            get => displayedString;
            set
            {
                displayedString = value;
                sfText_setString(handle, value);
            }
        }

        public Color FillColor
        {
            get => sfText_getFillColor(handle);
            set => sfText_setFillColor(handle, value);
        }

        public Color OutlineColor { set => sfText_setOutlineColor(handle, value); }
        public float OutlineThickness { set => sfText_setOutlineThickness(handle, value); }
        public float LetterSpacing { set => sfText_setLetterSpacing(handle, value); }

        internal override FloatRect LocalBounds => sfText_getLocalBounds(handle);
        internal override void Destroy() => sfText_destroy(handle);
        internal override void DrawOn(nint window, ref RenderStates states) => RenderWindow.sfRenderWindow_drawText(window, handle, ref states);

        [DllImport("csfml-graphics")] static extern nint sfText_create();
        [DllImport("csfml-graphics")] static extern void sfText_destroy(nint text);
        [DllImport("csfml-graphics")] static extern void sfText_setString(nint text, string value);
        [DllImport("csfml-graphics")] static extern void sfText_setFont(nint text, nint font);
        [DllImport("csfml-graphics")] static extern void sfText_setCharacterSize(nint text, uint size);
        [DllImport("csfml-graphics")] static extern Color sfText_getFillColor(nint text);
        [DllImport("csfml-graphics")] static extern void sfText_setFillColor(nint text, Color color);
        [DllImport("csfml-graphics")] static extern void sfText_setOutlineColor(nint text, Color color);
        [DllImport("csfml-graphics")] static extern void sfText_setOutlineThickness(nint text, float thickness);
        [DllImport("csfml-graphics")] static extern void sfText_setLetterSpacing(nint text, float spacing);
        [DllImport("csfml-graphics")] static extern FloatRect sfText_getLocalBounds(nint text);
    }

    public class RectangleShape : Transformable
    {
        public RectangleShape(Vector2f size)
        {
            handle = sfRectangleShape_create();
            Size = size;
        }

        public RectangleShape(RectangleShape copy)
        {
            handle = sfRectangleShape_copy(copy.handle);
            Position = copy.Position;
            Origin = copy.Origin;
            Scale = copy.Scale;
            Rotation = copy.Rotation;
        }

        public Vector2f Size
        {
            get => sfRectangleShape_getSize(handle);
            set => sfRectangleShape_setSize(handle, value);
        }

        public Color FillColor { set => sfRectangleShape_setFillColor(handle, value); }
        public Color OutlineColor { set => sfRectangleShape_setOutlineColor(handle, value); }
        public float OutlineThickness { set => sfRectangleShape_setOutlineThickness(handle, value); }

        internal override FloatRect LocalBounds => sfRectangleShape_getLocalBounds(handle);
        internal override void Destroy() => sfRectangleShape_destroy(handle);
        internal override void DrawOn(nint window, ref RenderStates states) => RenderWindow.sfRenderWindow_drawRectangleShape(window, handle, ref states);

        [DllImport("csfml-graphics")] static extern nint sfRectangleShape_create();
        [DllImport("csfml-graphics")] static extern nint sfRectangleShape_copy(nint shape);
        [DllImport("csfml-graphics")] static extern void sfRectangleShape_destroy(nint shape);
        [DllImport("csfml-graphics")] static extern void sfRectangleShape_setSize(nint shape, Vector2f size);
        [DllImport("csfml-graphics")] static extern Vector2f sfRectangleShape_getSize(nint shape);
        [DllImport("csfml-graphics")] static extern void sfRectangleShape_setFillColor(nint shape, Color color);
        [DllImport("csfml-graphics")] static extern void sfRectangleShape_setOutlineColor(nint shape, Color color);
        [DllImport("csfml-graphics")] static extern void sfRectangleShape_setOutlineThickness(nint shape, float thickness);
        [DllImport("csfml-graphics")] static extern FloatRect sfRectangleShape_getLocalBounds(nint shape);
    }

    public class View
    {
        internal nint handle;

        public View(FloatRect rectangle)
        {
            handle = sfView_createFromRect(rectangle);
        }

        ~View() => sfView_destroy(handle);

        public Vector2f Center { set => sfView_setCenter(handle, value); }

        public Vector2f Size
        {
            get => sfView_getSize(handle);
            set => sfView_setSize(handle, value);
        }

        public FloatRect Viewport { set => sfView_setViewport(handle, value); }

        [DllImport("csfml-graphics")] static extern nint sfView_createFromRect(FloatRect rectangle);
        [DllImport("csfml-graphics")] static extern void sfView_destroy(nint view);
        [DllImport("csfml-graphics")] static extern void sfView_setCenter(nint view, Vector2f center);
        [DllImport("csfml-graphics")] static extern void sfView_setSize(nint view, Vector2f size);
        [DllImport("csfml-graphics")] static extern Vector2f sfView_getSize(nint view);
        [DllImport("csfml-graphics")] static extern void sfView_setViewport(nint view, FloatRect viewport);
    }

    public class RenderWindow
    {
        internal nint handle;

        public event EventHandler Closed;
        public event EventHandler<SizeEventArgs> Resized;
        public event EventHandler<KeyEventArgs> KeyPressed;
        public event EventHandler<KeyEventArgs> KeyReleased;
        public event EventHandler<MouseButtonEventArgs> MouseButtonPressed;
        public event EventHandler<MouseButtonEventArgs> MouseButtonReleased;
        public event EventHandler<MouseMoveEventArgs> MouseMoved;

        public RenderWindow(VideoMode mode, string title, Styles style)
        {
            handle = sfRenderWindow_create(mode, title, (uint)style, 0);
        }

        public Vector2u Size => sfRenderWindow_getSize(handle);
        public bool IsOpen => sfRenderWindow_isOpen(handle) != 0;

        public void Close() => sfRenderWindow_close(handle);
        public void Clear(Color color) => sfRenderWindow_clear(handle, color);
        public void Display() => sfRenderWindow_display(handle);
        public void SetView(View view) => sfRenderWindow_setView(handle, view.handle);
        public void SetFramerateLimit(uint limit) => sfRenderWindow_setFramerateLimit(handle, limit);
        public Vector2f MapPixelToCoords(Vector2i point, View view) => sfRenderWindow_mapPixelToCoords(handle, point, view.handle);

        public void Draw(Transformable drawable)
        {
            RenderStates states = drawable.States();
            drawable.DrawOn(handle, ref states);
        }

        // sfEvent is a union of at most six 4-byte fields; the type comes first.
        [StructLayout(LayoutKind.Sequential)]
        private struct Event
        {
            public int type, a, b, c, d, e, f, g;
        }

        /// <summary>Polls CSFML's pending events and raises the matching C# events.</summary>
        public void DispatchEvents()
        {
            while (sfRenderWindow_pollEvent(handle, out Event e) != 0)
            {
                // Only these seven event types raise events in this stub; focus, text entry, mouse
                // wheel, joystick and other events are polled and dropped, whereas SFML.Net raises
                // an event for each.
                switch (e.type)
                {
                    case 0: Closed?.Invoke(this, EventArgs.Empty); break;
                    case 1: Resized?.Invoke(this, new SizeEventArgs { Width = (uint)e.a, Height = (uint)e.b }); break;
                    case 5: KeyPressed?.Invoke(this, new KeyEventArgs { Code = (Keyboard.Key)e.a }); break;
                    case 6: KeyReleased?.Invoke(this, new KeyEventArgs { Code = (Keyboard.Key)e.a }); break;
                    case 9: MouseButtonPressed?.Invoke(this, new MouseButtonEventArgs { Button = (Mouse.Button)e.a, X = e.b, Y = e.c }); break;
                    case 10: MouseButtonReleased?.Invoke(this, new MouseButtonEventArgs { Button = (Mouse.Button)e.a, X = e.b, Y = e.c }); break;
                    case 11: MouseMoved?.Invoke(this, new MouseMoveEventArgs { X = e.a, Y = e.b }); break;
                }
            }
        }

        [DllImport("csfml-graphics")] static extern nint sfRenderWindow_create(VideoMode mode, string title, uint style, nint settings);
        [DllImport("csfml-graphics")] static extern Vector2u sfRenderWindow_getSize(nint window);
        [DllImport("csfml-graphics")] static extern int sfRenderWindow_isOpen(nint window);
        [DllImport("csfml-graphics")] static extern void sfRenderWindow_close(nint window);
        [DllImport("csfml-graphics")] static extern void sfRenderWindow_clear(nint window, Color color);
        [DllImport("csfml-graphics")] static extern void sfRenderWindow_display(nint window);
        [DllImport("csfml-graphics")] static extern void sfRenderWindow_setView(nint window, nint view);
        [DllImport("csfml-graphics")] static extern void sfRenderWindow_setFramerateLimit(nint window, uint limit);
        [DllImport("csfml-graphics")] static extern Vector2f sfRenderWindow_mapPixelToCoords(nint window, Vector2i point, nint view);
        [DllImport("csfml-graphics")] static extern int sfRenderWindow_pollEvent(nint window, out Event e);
        [DllImport("csfml-graphics")] internal static extern void sfRenderWindow_drawSprite(nint window, nint sprite, ref RenderStates states);
        [DllImport("csfml-graphics")] internal static extern void sfRenderWindow_drawText(nint window, nint text, ref RenderStates states);
        [DllImport("csfml-graphics")] internal static extern void sfRenderWindow_drawRectangleShape(nint window, nint shape, ref RenderStates states);
    }
}

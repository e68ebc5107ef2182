/*
 * Static helpers for distance, interpolation, normalizing, tile lookup, and pushing two
 * overlapping GameObjects apart along one axis.
 */
using System;
using SFML.Graphics;
using SFML.System;

public static class Utils
{
    // Calculate the distance between two vector2.
    public static float Distance(Vector2f v1, Vector2f v2)
    {
        float dx = v2.X - v1.X;
        float dy = v2.Y - v1.Y;

        return MathF.Sqrt(dx * dx + dy * dy);
    }

    // Lerp function
    public static Vector2f Lerp(Vector2f a, Vector2f b, float t)
    {
        // At t = 0 this gives a and at t = 1 it gives b. t is not clamped, so values outside that
        // range extrapolate.
        return a + (b - a) * t;
    }

    // Method that normalizes a vector2
    public static Vector2f Normalize(Vector2f v)
    {
        float length = (float)Math.Sqrt(v.X * v.X + v.Y * v.Y);
        if (length != 0)
        {
            return new Vector2f(v.X / length, v.Y / length);
        }

        // A zero-length vector is returned unchanged instead of dividing by zero.
        return v;
    }

    // Method that resolves collision between two GameObjects
    public static void ResolveCollision(GameObject g1, GameObject g2, bool isWall)
    {
        // The vector from g2 to g1 picks which way each object is pushed.
        Vector2f direction = g1.Position - g2.Position;

        // Overlap is the width of the rectangles' intersection. For Left 0 and Left 50, both with
        // Width 63: min(63, 113) - max(0, 50) = 13.
        float overlapX = Math.Min(g1.collisionRect.Left + g1.collisionRect.Width, g2.collisionRect.Left + g2.collisionRect.Width)
            - Math.Max(g1.collisionRect.Left, g2.collisionRect.Left);
        float overlapY = Math.Min(g1.collisionRect.Top + g1.collisionRect.Height, g2.collisionRect.Top + g2.collisionRect.Height)
            - Math.Max(g1.collisionRect.Top, g2.collisionRect.Top);

        // Without a wall both objects give way, each by half the overlap.
        if (!isWall)
        {
            overlapX /= 2;
            overlapY /= 2;
        }

        // Objects are pushed only along the axis with the smaller overlap. A tie pushes along Y.
        if (overlapX < overlapY)
        {
            // A negative X means g1 lies left of g2, so g1 moves further left.
            if (direction.X < 0)
            {
                g1.Position -= new Vector2f(overlapX, 0);
                if (!isWall)
                    g2.Position += new Vector2f(overlapX, 0);
            }
            else
            {
                g1.Position += new Vector2f(overlapX, 0);
                if (!isWall)
                    g2.Position -= new Vector2f(overlapX, 0);
            }
        }
        else
        {
            if (direction.Y < 0)
            {
                g1.Position -= new Vector2f(0, overlapY);
                if (!isWall)
                    g2.Position += new Vector2f(0, overlapY);
            }
            else
            {
                g1.Position += new Vector2f(0, overlapY);
                if (!isWall)
                    g2.Position -= new Vector2f(0, overlapY);
            }
        }

        // Sprites are moved to the new positions. g2's sprite is moved only when it has one.
        g1.sprite.Position = g1.Position;

        if (g2.sprite != null)
            g2.sprite.Position = g2.Position;
    }

    // Method that gets the tile position.
    public static Vector2f GetTilePosition(Vector2f position, int tileSize)
    {
        // The result is a column and row in cells, stored as floats. Truncation toward zero maps
        // small negative positions to 0.
        int x = (int)(position.X / tileSize);
        int y = (int)(position.Y / tileSize);

        return new Vector2f(x, y);
    }
}

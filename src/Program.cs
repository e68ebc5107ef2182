/// <summary>
/// Entry point: hands all control to the Game singleton's Run loop.
/// </summary>
public static class Program
{
    static void Main()
    {
        Game.Instance.Run();
    }
}

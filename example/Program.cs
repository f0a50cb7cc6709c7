using System;

namespace Example
{
    /// <summary>
    /// Starts the game from its boot scene and reads the player's commands from standard input.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Player.Boot();
            Player.Run(Console.In, Console.Out);
        }
    }
}

namespace Example
{
    /// <summary>
    /// The start: builds scene 0 from the game's classes and plays it with typed commands read
    /// from standard input, one a line (a file can be piped in). The end of input quits.
    /// The prefs file is RAFT_PREFS, else prefs.txt in the working folder.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Commands.Start();
            UnityEngine.Engine.Step(Commands.DeltaTime);
            System.Console.WriteLine("Raft: scene 0 loaded. Commands: wait, call, down, up, click, drag, move, turn, look, slide, show, get, prefs, messages, quit.");
            string line;
            while (!Commands.Quitted && (line = System.Console.ReadLine()) != null)
            {
                if (System.Console.IsInputRedirected && line.Trim().Length > 0) System.Console.WriteLine("> " + line.Trim());
                string output = Commands.Run(line);
                if (output.Length > 0) System.Console.WriteLine(output);
            }
            if (!Commands.Quitted) System.Console.WriteLine(Commands.Run("quit"));
        }
    }
}

// The example's start program: does Unity's part (placeholder scenes and prefabs, frames, input)
// and reads typed commands from standard input.
using System;
using System.Text;

/// <summary>
/// The start of the example: does Unity's part. It registers the placeholder scenes and prefabs,
/// loads FlashScene, then reads typed commands from standard input, one a line (see CommandRunner),
/// and prints what they print. End of input quits like `quit`; after quitting the program ends.
/// Saves go to the folder named by GAME_DATA_DIR (else save/ under the current folder).
/// </summary>
internal static class Program
{
    private static int Main()
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        Console.InputEncoding = new UTF8Encoding(false);

        CommandRunner runner = CommandRunner.Boot();
        string strLine;
        while (!runner.pIsQuit && (strLine = Console.ReadLine()) != null)
        {
            Console.Write(runner.Run(strLine));
            Console.Out.Flush();
        }
        Console.Write(runner.Quit());
        return 0;
    }
}

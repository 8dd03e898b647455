using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as the player would: the Loading scene first, then one command a line. The
/// PlayerPrefs file and the player log (the scripts' print output) are kept in the working directory.
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlayerPrefs.Open("PlayerPrefs.txt");
        Console.SetError(new StreamWriter("Player.log") { AutoFlush = true });
        Game.Setup();
        SceneManager.LoadScene("Loading");
        Engine.Frame(Commands.FrameTime);
        Console.WriteLine(Commands.Help);
        while (true)
        {
            Console.Write("> ");
            var line = Console.ReadLine() ?? "quit";
            try
            {
                Console.WriteLine(Commands.Do(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            if (line.Trim() == "quit") return;
        }
    }
}

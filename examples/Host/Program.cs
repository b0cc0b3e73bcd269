/*
 * Runs the game from a console in place of a device. Environment variables turn on logging and set
 * the language. It then starts the host scenes, waits for the game panel, and steps one frame. A
 * loop reads one command per line and hands it to Run. After each command whose Run returns true
 * or throws, it prints Device.Describe. The loop ends at the end of input or once EngineLoop
 * reports that the game has quit.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game and reads one command a line, standing in for the device:
///   run SECONDS | tap SCENE_PATH | click UI_PATH | key escape | pause | resume | show | buttons | quit
/// After each command it prints what a player would see.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // Logging is echoed only when GAME_LOG is exactly "1"; an unset variable leaves it off.
        Debug.echo = Environment.GetEnvironmentVariable("GAME_LOG") == "1";
        string language = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
        if (!string.IsNullOrEmpty(language))
        {
            // The name is matched without regard to case, so "french" sets French; an unknown name
            // throws here, before the game starts.
            Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), language, true);
        }
        HostScenes.Start();
        // The game can take no input until the UI manager exists and its GamePanel is open.
        EngineLoop.RunUntil(() => Mgr.uiMgr != null && Mgr.uiMgr.Get<GamePanel>() != null, 60);
        try
        {
            // As on a device, the game's first frame runs before the player's first input.
            EngineLoop.Step();
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        Console.WriteLine("Saves are kept in " + Application.persistentDataPath);
        Console.Write(Device.Describe());
        string line;
        while (!EngineLoop.hasQuit && (line = Console.ReadLine()) != null)
        {
            // Splits into at most two parts, so "tap Root/Logic/Bakery" gives the command "tap"
            // and the whole rest as its argument; an empty line gives the command "".
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            try
            {
                // A false result means the command printed its own answer or did nothing, so the
                // screen description is skipped.
                if (!Run(parts[0], arg))
                {
                    continue;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Console.Write(Device.Describe());
        }
        return 0;
    }

    private static bool Run(string cmd, string arg)
    {
        switch (cmd)
        {
            case "run":
                // Parses with the invariant culture, so "run 1.5" means one and a half seconds
                // whatever the machine's locale.
                EngineLoop.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                return true;
            case "tap":
                Console.WriteLine(Device.TapScene(arg) ? "tapped " + arg : "no scene object " + arg);
                return true;
            case "click":
                Console.WriteLine(Device.ClickUI(arg) ? "clicked " + arg : "cannot click " + arg);
                return true;
            case "key":
                // Key names are matched without regard to case; an unknown name throws, and Main's
                // catch prints the error.
                Device.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                return true;
            case "pause":
                EngineLoop.SendApplicationPause(true);
                return true;
            case "resume":
                EngineLoop.SendApplicationPause(false);
                return true;
            case "quit":
                Application.Quit();
                return true;
            // Nothing to run; returning true only makes Main print the description.
            case "show":
                return true;
            case "buttons":
                Device.Buttons().ForEach(b => Console.WriteLine("  " + b));
                return false;
            case "":
                return false;
            default:
                Console.WriteLine("commands: run SECONDS | tap SCENE_PATH | click UI_PATH | key escape | pause | resume | show | buttons | quit");
                return false;
        }
    }
}

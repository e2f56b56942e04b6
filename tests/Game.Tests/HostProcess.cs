using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// The README's start in a process of its own: the built host with the shipped data, whose settings a
/// player may switch (e.g. standalone="false" to "true"), fed the typed commands; its output comes back.
/// </summary>
public class HostProcess
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());

    public HostProcess(params string[] settingsSwitches)
    {
        foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(Folder, Path.GetRelativePath(AppContext.BaseDirectory, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        string settings = Path.Combine(Folder, "Resources", "Data", "settings.xml");
        for (int i = 0; i + 1 < settingsSwitches.Length; i += 2)
            File.WriteAllText(settings, File.ReadAllText(settings).Replace(settingsSwitches[i], settingsSwitches[i + 1]));
    }

    /// <summary>One start with the save folder "save" (the folder is the user's home and the working directory too), playing the commands.</summary>
    public string Play(params string[] commands)
    {
        return PlayIn("save", commands);
    }

    /// <summary>
    /// A first start in the save folder as the README plays it (the main hallway, the name Holmes, the tutorial's
    /// skip, the first achievement rank's reward), then the commands.
    /// </summary>
    public string PlayFirstStart(string saveFolder, params string[] commands)
    {
        string[] firstStart = { "tap Hallway2", "wait 2", "type Holmes", "tap okButton", "wait 1", "tap skipButton", "wait 3", "tap getRewardButton", "wait 1" };
        return PlayIn(saveFolder, firstStart.Concat(commands).ToArray());
    }

    /// <summary>One start of another player, with a save folder of its own.</summary>
    public string PlayIn(string saveFolder, params string[] commands)
    {
        return PlayIn(saveFolder, commands, null, null);
    }

    /// <summary>
    /// One start that plays the commands until its output shows the line, then runs the step (e.g. the
    /// server stops) and plays the rest.
    /// </summary>
    public string PlayIn(string saveFolder, string[] commands, string line, Action step, params string[] rest)
    {
        var start = new ProcessStartInfo("dotnet", "Host.dll " + saveFolder)
        {
            WorkingDirectory = Folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        start.Environment["HOME"] = Folder;
        using (Process host = Process.Start(start))
        {
            host.StandardInput.WriteLine(string.Join("\n", commands));
            string output = "";
            if (line != null)
            {
                string read;
                while ((read = host.StandardOutput.ReadLine()) != null)
                {
                    output += read + "\n";
                    if (read.Contains(line))
                        break;
                }
                step();
                host.StandardInput.WriteLine(string.Join("\n", rest));
            }
            host.StandardInput.Close();
            output += host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }
}

// The example host: registers the scenes, loads the menu, then runs the commands of standard
// input or of the file named as the argument, one a line, echoing each.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene(0);
Host.Run(0);
TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
for (string line; (line = input.ReadLine()) != null;)
{
    Console.WriteLine("> " + line);
    Commands.Do(line);
}

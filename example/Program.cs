using System;
using System.Text;

// The start: builds the scene, then reads one command a line from standard input (see README).
Console.OutputEncoding = Encoding.UTF8;
var host = new Host(args.Length > 0 && args[0] == "Development" ? GameManager.RunMode.Development : GameManager.RunMode.SDKFunc);
Console.Write(host.Screen());
string line;
while (!host.quit && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0) continue;
    Console.Write(host.Run(line));
}

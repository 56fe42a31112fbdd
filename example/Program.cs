// The example: loads the scene, then reads one command a line from standard input:
// click N, down X Y, move X Y, up (each followed by one frame), wait S, look.
using System;
using System.Globalization;

Host.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
	switch (words.Length == 0 ? string.Empty : words[0])
	{
		case "click":
			Host.Click(int.Parse(words[1]));
			break;
		case "down":
		case "move":
			Host.Pointer(Number(1), Number(2), true);
			break;
		case "up":
			Host.Pointer(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, false);
			break;
		case "wait":
			Host.Wait(Number(1));
			break;
		case "look":
			Console.WriteLine(Host.Look());
			break;
		default:
			Console.WriteLine("commands: click N, down X Y, move X Y, up, wait S, look");
			break;
	}
}

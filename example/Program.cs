using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the level ControlTest from typed commands, doing the host's part that Unity would.
/// </summary>
public static class Program
{
	const string Usage = "Commands: click X Z | press Script.Method [number] | wait S";
	static bool running = true;

	public static void Main ()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.onLoad = level =>
		{
			Console.WriteLine("Scene: " + level);
			if (level == "LoadingScene" || level == "ControlTest")
				Level.Build();
			else
				running = false;
		};
		Level.Build();
		Host.Run(Host.step);
		string line;
		while (running && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				if (words[0] == "click")
					Host.Click(float.Parse(words[1]), float.Parse(words[2]));
				else if (words[0] == "press")
					Press(words[1].Split('.'), words.Skip(2).Select(w => (object)int.Parse(w)).ToArray());
				else if (words[0] == "wait")
					Host.Run(float.Parse(words[1]));
				else
					throw new FormatException();
			}
			catch (Exception)
			{
				Console.WriteLine(Usage);
				continue;
			}
			if (running)
				Console.WriteLine(Status());
		}
	}

	// A UI button of the level: calls the public method of the first script of that name, then
	// runs a frame, and one more for a scene that it loads to start.
	static void Press (string[] button, object[] args)
	{
		Type type = typeof(SceneInit).Assembly.GetType(button[0]);
		Component script = Host.Objects.Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
		type.GetMethod(button[1]).Invoke(script, args);
		Host.Run(2 * Host.step);
	}

	static string Status ()
	{
		GameObject hero = GameObject.FindGameObjectWithTag("Player");
		var enemies = Host.Objects.Where(g => g.tag == "Enemy" || g.tag == "Boss").Select(g =>
			g.name + " " + (g.tag == "Boss" ? g.GetComponent<BossHealth>().currentHealth : g.GetComponent<EnemyHealth>().currentHealth));
		return string.Format("hero {0} health {1} mana {2} | score {3} | phase {4} | enemies: {5}",
			hero.transform.position, hero.GetComponent<PlayerHealth>().currentHealth, hero.GetComponent<PlayerMana>().currentMana,
			ScoreManager.score, PhaseManager.phaseCounter, string.Join(", ", enemies));
	}
}

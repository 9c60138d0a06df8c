using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one for the whole process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as the start program does, from the title screen, with saved values
// of its own.
public abstract class Play {

	protected Play() {
		PlayerPrefs.path = Path.GetTempFileName();
		Program.Begin();
	}

	// Carries out the commands and gives the readout after the last.
	protected static string Do(params string[] commands) {
		return commands.Select(Program.Command).ToArray().Last();
	}
}

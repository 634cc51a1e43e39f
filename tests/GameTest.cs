// Each test starts the game as the player does and drives it with the player's own commands.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test. The constructor therefore boots a fresh game before
/// every test, and Dispose gives the console back afterwards.
/// </summary>
public abstract class GameTest : IDisposable {

	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest () {
		// The variable belongs to the whole process, so clearing it stops a WAV from an earlier
		// test being heard.
		Environment.SetEnvironmentVariable("MICROPHONE_WAV", null);
		PlayerPrefs.DeleteAll();
		Restart();
	}

	public void Dispose () { Console.SetOut(console); }

	/// <summary>
	/// Only the constructor deletes PlayerPrefs, so a Restart inside a test keeps what was saved.
	/// Output keeps building up across boots.
	/// </summary>
	protected void Restart () {
		// Instance is static and would otherwise outlive the previous boot.
		CustomCode.CustomResourcesManager.Instance = null;
		Console.SetOut(output);
		Scene.Boot();
	}

	protected string Output { get { return output.ToString(); } }

	/// <summary>
	/// Execute prints errors instead of throwing them, so a bad command fails a test only through
	/// its asserts.
	/// </summary>
	protected static void Do (params string[] commands) {
		foreach (string c in commands) Player.Execute(c);
	}

	protected static T Get<T> (string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	protected static string Tex (string name) { return Get<UITexture>(name).mainTexture.name; }

	// The microphone hears a WAV file made here: pairs of seconds and amplitude of a 440 Hz tone.
	protected static void Microphone (params float[] parts) {
		List<short> s = new List<short>();
		// Microphone(2, 0.5f) gives 88200 samples of a tone that peaks near 16383.
		for (int p = 0; p < parts.Length; p += 2)
			for (int i = 0; i < (int)(parts[p] * 44100); i++) s.Add((short)(parts[p + 1] * 32767 * Math.Sin(2 * Math.PI * 440 * i / 44100)));
		string path = Path.Combine(Path.GetTempPath(), "voice-" + Guid.NewGuid() + ".wav");
		using (BinaryWriter w = new BinaryWriter(File.Create(path))) {
			// This writes a 44-byte PCM header for mono 16-bit audio at 44100 Hz, which is 88200
			// bytes a second and 2 bytes per sample. The u8 literals write raw bytes with no
			// length prefix.
			w.Write("RIFF"u8); w.Write(36 + 2 * s.Count); w.Write("WAVEfmt "u8);
			w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(44100); w.Write(88200); w.Write((short)2); w.Write((short)16);
			w.Write("data"u8); w.Write(2 * s.Count);
			foreach (short v in s) w.Write(v);
		}
		Environment.SetEnvironmentVariable("MICROPHONE_WAV", path);
	}
}

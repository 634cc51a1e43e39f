// Stand-in for Unity's audio (AudioClip, AudioSource) and for the microphone device (Microphone).
// There is no sound device here: a sound that starts prints one line naming the object, the clip and
// its length. The microphone reads the 16-bit PCM WAV file named by MICROPHONE_WAV as game time passes.
using System;
using System.IO;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		float[] data;
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return (float)samples / frequency; } }

		/// <summary>
		/// The 3D and stream flags are ignored here; in Unity they choose 3D playback and streamed
		/// data.
		/// </summary>
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) {
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}

		float[] Data { get { return data ?? (data = new float[samples * channels]); } }

		// Both copy from the offset on, wrapping round the clip's end.
		public bool GetData (float[] buffer, int offsetSamples) {
			for (int i = 0; i < buffer.Length; i++) buffer[i] = Data[(offsetSamples * channels + i) % Data.Length];
			return true;
		}

		public bool SetData (float[] buffer, int offsetSamples) {
			for (int i = 0; i < buffer.Length; i++) Data[(offsetSamples * channels + i) % Data.Length] = buffer[i];
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public float time { get; private set; }
		public bool isPlaying { get; private set; }

		public void Play () {
			if (clip == null) return;
			time = 0;
			isPlaying = true;
			Sound(clip);
		}

		public void Stop () {
			isPlaying = false;
			time = 0;
		}

		public void PlayOneShot (AudioClip oneShot) { Sound(oneShot); }

		void Sound (AudioClip c) {
			Console.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "[sound] {0}: {1} ({2:0.00} s)", name, c.name, c.length));
		}

		internal void Advance (float seconds) {
			if (!isPlaying) return;
			time += seconds;
			if (time >= clip.length) {
				if (loop) time -= clip.length; else Stop();
			}
		}
	}

	public static class Microphone
	{
		static AudioClip recording;
		static float[] wav;
		static bool looping;
		static int position;
		static float elapsed;

		public static string[] devices {
			get { return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("MICROPHONE_WAV")) ? new string[0] : new[] { "WAV microphone" }; }
		}

		/// <summary>
		/// The device name is ignored here and the samples come from the WAV file, where Unity
		/// records from the named device.
		/// </summary>
		public static AudioClip Start (string deviceName, bool loop, int lengthSec, int frequency) {
			wav = ReadWav(Environment.GetEnvironmentVariable("MICROPHONE_WAV"));
			recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
			looping = loop;
			position = 0;
			elapsed = 0;
			return recording;
		}

		public static int GetPosition (string deviceName) { return recording == null ? 0 : position; }

		public static void End (string deviceName) { recording = null; }

		// Each frame the device writes the samples of the game time that passed.
		internal static void Tick () {
			if (recording == null) return;
			int from = (int)(elapsed * recording.frequency);
			elapsed += Time.deltaTime;
			int count = (int)(elapsed * recording.frequency) - from;
			if (!looping) count = Math.Min(count, recording.samples - position);
			float[] block = new float[count];
			for (int i = 0; i < count; i++) block[i] = from + i < wav.Length ? wav[from + i] : 0;
			recording.SetData(block, position);
			position += count;
			if (looping) position %= recording.samples;
		}

		static float[] ReadWav (string path) {
			byte[] b = File.ReadAllBytes(path);
			int at = 12;
			while (System.Text.Encoding.ASCII.GetString(b, at, 4) != "data") at += 8 + BitConverter.ToInt32(b, at + 4);
			int size = Math.Min(BitConverter.ToInt32(b, at + 4), b.Length - at - 8) / 2;
			float[] samples = new float[size];
			for (int i = 0; i < size; i++) samples[i] = BitConverter.ToInt16(b, at + 8 + 2 * i) / 32768f;
			return samples;
		}
	}
}

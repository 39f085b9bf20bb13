// Stands in for SpeechLib (SAPI speech): each spoken text is written to standard output, with
// StartStream and EndStream raised around it.
using System;
using System.Threading;

namespace SpeechLib
{
	[Flags]
	public enum SpeechVoiceSpeakFlags
	{
		SVSFDefault = 0,
		SVSFlagsAsync = 1,
		SVSFPurgeBeforeSpeak = 2
	}

	public delegate void _ISpeechVoiceEvents_StartStreamEventHandler(int StreamNumber, object StreamPosition);
	public delegate void _ISpeechVoiceEvents_EndStreamEventHandler(int StreamNumber, object StreamPosition);

	public class SpVoice
	{
		object gate = new object();
		int streams, purged, done;

		public int Rate { get; set; }

		public event _ISpeechVoiceEvents_StartStreamEventHandler StartStream;
		public event _ISpeechVoiceEvents_EndStreamEventHandler EndStream;

		/// <summary>
		/// Texts are spoken one after another, each taking a time that follows its length and Rate.
		/// The events go to the synchronization context of the thread that called Speak.
		/// </summary>
		public int Speak(string Text, SpeechVoiceSpeakFlags Flags)
		{
			SynchronizationContext context = SynchronizationContext.Current;
			int n;
			lock (gate)
			{
				n = ++streams;
				if ((Flags & SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak) != 0)
				{
					purged = n - 1;
					Monitor.PulseAll(gate);
				}
			}
			if ((Flags & SpeechVoiceSpeakFlags.SVSFlagsAsync) != 0)
				ThreadPool.QueueUserWorkItem(delegate { Run(n, Text, context); });
			else
				Run(n, Text, context);
			return n;
		}

		void Run(int n, string text, SynchronizationContext context)
		{
			lock (gate)
			{
				while (done < n - 1)
					Monitor.Wait(gate);
				if (n > purged)
				{
					Post(context, delegate { if (StartStream != null) StartStream(n, 0); });
					Console.WriteLine(text);
					DateTime end = DateTime.Now.AddMilliseconds(text.Length * (70 - 5 * Rate));
					int left;
					while (n > purged && (left = (int)(end - DateTime.Now).TotalMilliseconds) > 0)
						Monitor.Wait(gate, left);
					Post(context, delegate { if (EndStream != null) EndStream(n, 0); });
				}
				done = n;
				Monitor.PulseAll(gate);
			}
		}

		static void Post(SynchronizationContext context, SendOrPostCallback d)
		{
			if (context != null)
				context.Post(d, null);
			else
				d(null);
		}
	}
}

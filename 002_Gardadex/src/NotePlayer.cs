/*
 * Speaks song lyrics through a SAPI voice while playing a melody on the console speaker with
 * Console.Beep. Each Speak call is asynchronous and returns at once, so each lyric is heard over
 * the beeps that follow it, and the blocking beeps set the pace. The purge flag makes each new
 * Speak cut off any speech still running, so a lyric that outlasts its notes is clipped. One voice
 * is created on first use and shared by all calls.
 */
using System;
using SpeechLib;

namespace Gardadex
{
    class NotePlayer
    {
        static SpeechLib.SpVoice voice;
        /// <summary>
        /// Creates the voice on first access and returns the same instance on every later access.
        /// </summary>
        static SpeechLib.SpVoice Voice {
            get
            {
                if (voice == null)
                {
                    voice = new SpeechLib.SpVoice();
                }
                return NotePlayer.voice;
            }
        }

        /// <summary>
        /// Async lets Speak return before speaking finishes, and PurgeBeforeSpeak drops queued and
        /// current speech first, so lyrics never queue up behind each other.
        /// </summary>
        static SpeechLib.SpeechVoiceSpeakFlags flags =
            SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync | SpeechLib.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak;

        /// <summary>
        /// Frequencies in Hz, each half the listed pitch, which drops it one octave; integer
        /// division truncates, e.g. 466 / 2 = 233. All values fall inside the 37 to 32767 Hz range
        /// that Console.Beep accepts.
        /// </summary>
        static int E1 = 330 / 2; // 165
        static int G1 = 392 / 2; // 196
        static int A2 = 440 / 2; // 220 
        static int AS2 = 466 / 2; // 233
        static int B2 = 494 / 2; // 247
        static int C2 = 524 / 2; // 262
        static int D2 = 588 / 2; // 294
        static int E2 = 660 / 2; // 330
        static int F2 = 700 / 2; // 350

        public static void PlayPainkiller()
        {
            // Base note length in milliseconds; a PlayNotes call takes notes.Length times this,
            // e.g. 16 × 150 = 2400 ms for painkiller1a.
            int duration = 150;

            // SAPI rates run from -10 to 10 with 0 as the default, so -2 speaks slightly slower.
            Voice.Rate = -2;
            Voice.Speak("Faster than a bullet,", flags);
            PlayNotes(painkiller1a, duration);
            Voice.Speak("Terrifying scream,", flags);
            PlayNotes(painkiller1b_cut, duration);
            Voice.Speak("Enraged and full of anger he's half man and half machine,", flags);
            PlayNotes(painkiller1a_pickup, duration);
            PlayNotes(painkiller1b, duration);
            Voice.Speak("Rides the metal monster,", flags);
            PlayNotes(painkiller1a, duration);
            Voice.Speak("Breathing smoke and fire,", flags);
            PlayNotes(painkiller1b, duration);
            Voice.Speak("Closing in with vengeance soaring hyeeeeeeeee", flags);
            PlayNotes(painkiller1a, duration);
            PlayNotes(painkiller1b, duration);

            Voice.Speak("'He.'", flags);
            // 150 / 1.5 is 100.0, cast to 100 ms, so the twelve repeated notes last 1.2 seconds.
            PlayNotes(painkiller2, (int)(duration / 1.5));
            Voice.Speak("'is,'", flags);
            PlayNotes(painkiller2, (int)(duration / 1.5));
            Voice.Speak("'The.'", flags); ;

            // Held notes last 150 × 4 = 600 ms each, and the next word is spoken only when the
            // note ends.
            PlayNote(A2, duration * 4);
            Voice.Speak("Pain", flags);
            PlayNote(D2, duration * 4);
            Voice.Speak("Kill", flags);
            PlayNote(C2, duration * 4);
            Voice.Speak("'La.'", flags);
            PlayNote(B2, duration * 4);

            Voice.Speak("'This?'", flags);
            PlayNotes(painkiller2, (int)(duration / 1.5));
            Voice.Speak("'Is?'", flags);
            PlayNotes(painkiller2, (int)(duration / 1.5));
            Voice.Speak("'The.'", flags);

            PlayNote(A2, duration * 4);
            Voice.Speak("Pain", flags);
            PlayNote(B2, duration * 4);
            Voice.Speak("Kill", flags);
            PlayNote(C2, duration * 4);
            Voice.Speak("'La.'", flags);
            PlayNote(D2, duration * 4);

            Voice.Speak("Planets devastated,", flags);
            PlayNotes(painkiller1a, duration);
            Voice.Speak("Mankinds on its knees,", flags);
            PlayNotes(painkiller1b_cut, duration);
            Voice.Speak("A savior comes from out the skies in answer to their pleas,", flags);
            PlayNotes(painkiller1a_pickup, duration);
            PlayNotes(painkiller1b_cut, duration);
            Voice.Speak("Boiling clouds of thunder,", flags);
            PlayNotes(painkiller1a_pickup, duration);
            Voice.Speak("Blasting bolts of steel,", flags);
            PlayNotes(painkiller1b, duration);
            Voice.Speak("Evils going under. deadly weeeeeeeeels,", flags);
            PlayNotes(painkiller1a, duration);
            PlayNotes(painkiller1b, duration);

        }

        #region Painkiller notes

        /// <summary>
        /// Riff patterns as frequency values; the pickup variant is painkiller1a with two AS2 notes
        /// in front, and the cut variant is painkiller1b without its last two notes.
        /// </summary>
        public static int[] painkiller1a = 
            { E2, E1, E1, D2, E1, E1, E2, E1, E1, F2, E1, E1, E2, D2, G1, E1 };
        public static int[] painkiller1b = 
            { E2, E1, E1, D2, E1, E1, E2, E1, E1, F2, E1, E1, AS2, AS2, AS2, AS2 };

        public static int[] painkiller1a_pickup =
            { AS2, AS2, E2, E1, E1, D2, E1, E1, E2, E1, E1, F2, E1, E1, E2, D2, G1, E1 };
        public static int[] painkiller1b_cut =
            { E2, E1, E1, D2, E1, E1, E2, E1, E1, F2, E1, E1, AS2, AS2 };

        public static int[] painkiller2 = { A2, A2, A2, A2, A2, A2, A2, A2, A2, A2, A2, A2 };

        public static int[] painkiller3 = { A2, D2, C2, B2 };
        public static int[] painkiller4 = { A2, B2, C2, D2 };

        #endregion




        public static void PlayNote(int note, int duration)
        {
            // Console.Beep blocks until the tone ends, which keeps speech and notes in step; it is
            // supported only on Windows.
            Console.Beep(note, duration);
        }

        public static void PlayNotes(int[] notes, int duration)
        {
            // Every note gets the same length, and an empty array plays nothing and returns at
            // once.
            foreach (int note in notes)
            {
                Console.Beep(note, duration);
            }
        }
    }
}

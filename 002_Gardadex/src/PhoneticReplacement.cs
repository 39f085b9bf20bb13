using System;
using LapDog.LiveObjects;

namespace Gardadex
{
    /// <summary>
    /// A word the speech announcer says differently; saved in the settings as XML.
    /// </summary>
    public class PhoneticReplacement : ILiveObject
    {
        public string replace;
        public string with;

        public PhoneticReplacement()
        {
        }

        public event UpdateDelegate SignalUpdate;
    }
}

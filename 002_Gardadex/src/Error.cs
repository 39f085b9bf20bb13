/*
 * Holds an error's id, icon, message, details, help address and a free tag, along with a
 * class-wide default icon and command that the one-argument constructor picks up. Set DefaultIcon
 * and DefaultCommand before creating errors from a message alone. The defaults are read at
 * construction, so later changes do not reach errors that already exist.
 */
using LapDog.LiveObjects;

namespace Gardadex
{
    public class Error
    {
        static System.Drawing.Image defaultIcon;
        public static System.Drawing.Image DefaultIcon
        {
            get { return Error.defaultIcon; }
            set { Error.defaultIcon = value; }
        }

        static Command defaultCommand;
        public static Command DefaultCommand
        {
            get { return Error.defaultCommand; }
            set { Error.defaultCommand = value; }
        }

        System.Drawing.Image icon;
        public System.Drawing.Image Icon
        {
            get { return this.icon; }
            set { this.icon = value; }
        }

        int id;
        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        string message;
        public string Message
        {
            get { return this.message; }
            set { this.message = value; }
        }

        string details;
        public string Details
        {
            get { return this.details; }
            set { this.details = value; }
        }

        string helpUrl;
        public string HelpUrl
        {
            get { return this.helpUrl; }
            set { this.helpUrl = value; }
        }

        object tag;
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public Error() { }

        /// <summary>
        /// Fills in id -1 and empty details: new Error("Disk full") gets Id -1, Details "" and
        /// whatever DefaultIcon holds at that moment.
        /// </summary>
        public Error(string message)
            : this(-1, defaultIcon, message, "", defaultCommand) { }

        public Error(int id, System.Drawing.Image icon, string message, string details, Command command)
        {
            this.Id = id;
            this.Icon = icon;
            this.Message = message;
            this.Details = details;
            this.HelpUrl = helpUrl;
        }

        /// <summary>
        /// Opens the help address with the system's default handler for it, and does nothing when
        /// the address is null or empty.
        /// </summary>
        public void LaunchHelpUrl()
        {
            if (!string.IsNullOrEmpty(HelpUrl))
            {
                System.Diagnostics.Process.Start(HelpUrl);
            }
        }
    }
}

using System;

namespace Quickmessenger
    {
    /// <summary>
    /// Datenklasse für Benutzer der Quickmessenger-Umgebung
    /// </summary>
    public class QuickMessengerUserClass
        {
        /// <summary>
        /// One record per entry of the server's "users" list; Login is the key under which the
        /// miniature cache stores and looks up the picture.
        /// </summary>
        public string Login;
        public string RealUserName;
        public bool IsOnline;
        /// <summary>
        /// Stays null when the server sent no picture and the cache held none either.
        /// </summary>
        public byte[] MiniatureData = null;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public QuickMessengerUserClass()

            {
            }

        /// <summary>
        /// Standardmethode, die für den Quickmessenger einen String aus den Namen des Benutzer liefert
        /// </summary>
        /// <returns></returns>
        public override string ToString()
            {
            // Same "Name (login)" form that incoming messages build for their sender, so both read
            // alike in the dialog.
            return RealUserName + " (" + Login + ")"; 
            }
        }
    }

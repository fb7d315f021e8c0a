using System;

namespace Quickmessenger
    {
    /// <summary>
    /// Datenklasse für eine Container-Abstraktion einer Instant-Messaging Nachricht
    /// </summary>
    public class MessageClass
        {
        /// <summary>
        /// Filled from the reply's "text"; the sender's real name is not kept, only SenderLogin.
        /// </summary>
        public string MessageText;
        public string SenderLogin;
        /// <summary>
        /// Built from seconds since 01.01.1970 with no time zone applied.
        /// </summary>
        public DateTime TimeStamp;
        /// <summary>
        /// true marks a system message, whose SenderLogin holds a localized label and not a login.
        /// </summary>
        public bool SystemMessage = false;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public MessageClass()
            {
            }
        }
    }

/*
 * Carries one pupil entry with an old and a new class login and a flag telling whether it matched.
 */
namespace AdminClient {
    public class LusdPupilDelta {
        public bool IsMatchingPupil { get; set; }

        public string NewClassLogin { get; set; }

        public string OldClassLogin { get; set; }

        public LusdPupil PupilEntry { get; set; }

        /// <summary>
        /// Both logins start empty rather than null, while PupilEntry stays null until it is set.
        /// </summary>
        public LusdPupilDelta()
        {
            NewClassLogin = string.Empty;
            OldClassLogin = string.Empty;
        }
    }
}

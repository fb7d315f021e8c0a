/*
 * Turns raw error texts into localized messages with an error code suffix, taking the text from
 * WebweaverResources.GetString. The checks run in a fixed order and the first match wins, so every
 * exact-match case is tested before the substring cases.
 */
using System;
using System.Linq;
using System.Text;

namespace MideTec
{
    public class WebweaverErrorMessages
    {
        public WebweaverErrorMessages()
        {
        }

        /// <summary>
        /// Returns the translated text followed by " - Errorcode NNN", and returns any text that
        /// matches no case unchanged. For example, "Access denied." gives the AccessDenied text
        /// plus " - Errorcode 001". If that resource is missing, GetString yields an empty string
        /// and only " - Errorcode 001" remains.
        /// </summary>
        public static string GetErrorMessage(string ErrorText)
        {
            if (ErrorText == "Access denied.")
                return WebweaverResources.GetString("ErrorMessage.AccessDenied.Text") + " - Errorcode 001";

            if (ErrorText == "You cannot modify yourself")
                return WebweaverResources.GetString("ErrorMessage.YouCannotModifyYourself.Text") + " - Errorcode 002";

            if (ErrorText == "You cannot delete yourself")
                return WebweaverResources.GetString("ErrorMessage.YouCannotDeleteYourself.Text") + " - Errorcode 003";

            if (ErrorText == "User not found")
                return WebweaverResources.GetString("ErrorMessage.UserNotFound.Text") + " - Errorcode 004";

            if (ErrorText == "User is already a member")
                return WebweaverResources.GetString("ErrorMessage.UserIsAlreadyAMember.Text") + " - Errorcode 005";

            if (ErrorText == "Session key not valid.")
                return WebweaverResources.GetString("ErrorMessage.SessionKeyIsNotValid.Text") + " - Errorcode 006";

            if (ErrorText == "Invalid username")
                return WebweaverResources.GetString("ErrorMessage.InvalidUserName.Text") + " - Errorcode 007";

            if (ErrorText == "Could not create user")
                return WebweaverResources.GetString("ErrorMessage.CouldNotCreateUser.Text") + " - Errorcode 008";

            if (ErrorText == "Mapping not found or access denied")
                return WebweaverResources.GetString("ErrorMessage.MappingNotFound.Text") + " - Errorcode 009";

            if (ErrorText == "Mapping not empty")
                return WebweaverResources.GetString("ErrorMessage.MappingNotEmpty.Text") + " - Errorcode 010";

            if (ErrorText == "Use of client not allowed.")
                return WebweaverResources.GetString("ErrorMessage.UseOfClientNotAllowed.Text") + " - Errorcode 011";

            if (ErrorText == "File not found")
                return WebweaverResources.GetString("ErrorMessage.FileNotFound.Text") + " - Errorcode 012";

            if (ErrorText == "Folder not found")
                return WebweaverResources.GetString("ErrorMessage.FolderNotFound.Text") + " - Errorcode 013";

            // From here on, matching is by substring, so longer texts such as "Bad filename: x"
            // still map. A text containing two of these phrases gets the code of the earlier
            // check. A null ErrorText passes every equality test above and throws on this call.
            if (ErrorText.Contains("User is not a member"))
                return WebweaverResources.GetString("ErrorMessage.UserIsNotAMember.Text") + " - Errorcode 014";

            if (ErrorText.Contains("Bad filename"))
                return WebweaverResources.GetString("ErrorMessage.BadFilename.Text") + " - Errorcode 015";

            if (ErrorText.Contains("Bad foldername"))
                return WebweaverResources.GetString("ErrorMessage.BadFoldername.Text") + " - Errorcode 016";

            // This differs from the first case only by the missing period. The comparison is
            // exact, so "Access denied." gives 001 and "Access denied" gives 017.
            if (ErrorText == "Access denied")
                return WebweaverResources.GetString("ErrorMessage.AccessDeniedObject.Text") + " - Errorcode 017";

            if (ErrorText.Contains("out of quota"))
                return WebweaverResources.GetString("ErrorMessage.OutOfQuota.Text") + " - Errorcode 018";

            if (ErrorText.Contains("folder not empty"))
                return WebweaverResources.GetString("ErrorMessage.FolderNotEmpty.Text") + " - Errorcode 019";

            if (ErrorText.Contains("Creation failed"))
                return WebweaverResources.GetString("ErrorMessage.CreationFailed.Text") + " - Errorcode 020";

            if (ErrorText.Contains("User could not be added"))
                return WebweaverResources.GetString("ErrorMessage.UserCouldNotBeAdded.Text") + " - ErrorCode 021";

            return ErrorText;
        }
    }
}

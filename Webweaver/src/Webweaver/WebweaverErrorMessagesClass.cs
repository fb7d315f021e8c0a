/*
 * Maps known English error texts onto translated resource strings, each followed by a fixed error
 * code. The checks run in a fixed order, exact matches first and substring matches after them. The
 * first hit wins, and unknown texts come back unchanged.
 */
namespace Webweaver
{
	/// <summary>
	/// Error Message Handling for Webweaver
	/// </summary>
	public class WebweaverErrorMessagesClass
	{
		/// <summary>
		/// There is no instance state; GetErrorMessage is static.
		/// </summary>
		public WebweaverErrorMessagesClass()
		{
		}
		
		/// <summary>
		/// Translates Webweaver Error Messages into messages that are definable by the user.
		/// This is done so more information can be provided to the user when an error occurs.
		/// Besides, specific user help can be provided without modification of the program
		/// as the program can choose the used translation file dependend on the programs language
		/// </summary>
		/// <param name="ErrorText"></param>
		/// <returns></returns>
		public static string GetErrorMessage(string ErrorText)
		{

			// Initialisiere WebweaverResources
			WebweaverResourcesClass WebweaverResources = new WebweaverResourcesClass(typeof(WebweaverErrorMessagesClass));
			// The comparison is exact and case-sensitive. Access denied. with the period maps to
			// 001, while the same text without the period is only caught later, as 017. A null
			// ErrorText makes this first call throw. Creating the resource manager above loads
			// translations.xml on its first use.
			if (ErrorText.Equals("Access denied."))
			{
				return WebweaverResources.GetString("ErrorMessage.AccessDenied.Text") + " - Errorcode 001";
			}
			if (ErrorText.Equals("You cannot modify yourself"))
			{
				return WebweaverResources.GetString("ErrorMessage.YouCannotModifyYourself.Text") + " - Errorcode 002";
			}
			if (ErrorText.Equals("You cannot delete yourself"))
			{
				return WebweaverResources.GetString("ErrorMessage.YouCannotDeleteYourself.Text") + " - Errorcode 003";
			}
			if (ErrorText.Equals("User not found"))
			{
				return WebweaverResources.GetString("ErrorMessage.UserNotFound.Text") + " - Errorcode 004";
			}
			if (ErrorText.Equals("User is already a member"))
			{
				return WebweaverResources.GetString("ErrorMessage.UserIsAlreadyAMember.Text") + " - Errorcode 005";
			}
			if (ErrorText.Equals("Session key not valid."))
			{
				return WebweaverResources.GetString("ErrorMessage.SessionKeyIsNotValid.Text")+ " - Errorcode 006";
			}
			if (ErrorText.Equals("Invalid username"))
			{
				return WebweaverResources.GetString("ErrorMessage.InvalidUserName.Text")+ " - Errorcode 007";
			}
			if (ErrorText.Equals("Could not create user"))
			{
				return WebweaverResources.GetString("ErrorMessage.CouldNotCreateUser.Text")+ " - Errorcode 008";
			}
			if (ErrorText.Equals("Mapping not found or access denied"))
			{
				return WebweaverResources.GetString("ErrorMessage.MappingNotFound.Text") + " - Errorcode 009";
			}
			if (ErrorText.Equals("Mapping not empty"))
			{
				return WebweaverResources.GetString("ErrorMessage.MappingNotEmpty.Text") + " - Errorcode 010";
			}
			if (ErrorText.Equals("Use of client not allowed."))
			{
				return WebweaverResources.GetString("ErrorMessage.UseOfClientNotAllowed.Text") + " - Errorcode 011";
			}
			if (ErrorText.Equals("File not found"))
			{
				return WebweaverResources.GetString("ErrorMessage.FileNotFound.Text") + " - Errorcode 012";
			}
			if (ErrorText.Equals("Folder not found"))
			{
				return WebweaverResources.GetString("ErrorMessage.FolderNotFound.Text") + " - Errorcode 013";
			}
			// From here on most checks are substring matches, so longer texts that carry extra
			// details still map. The plain Access denied check is the only exact one left among
			// them.
			if (ErrorText.Contains("User is not a member"))
			{
				return WebweaverResources.GetString("ErrorMessage.UserIsNotAMember.Text") + " - Errorcode 014";
			}
			if (ErrorText.Contains("Bad filename"))
			{
				return WebweaverResources.GetString("ErrorMessage.BadFilename.Text") + " - Errorcode 015";
			}
			if (ErrorText.Contains("Bad foldername"))
			{
				return WebweaverResources.GetString("ErrorMessage.BadFoldername.Text") + " - Errorcode 016";
			}
			// Reached only when the text is exactly Access denied without the period, because 001
			// already took the form with the period.
			if (ErrorText.Equals("Access denied"))
			{
				return WebweaverResources.GetString("ErrorMessage.AccessDeniedObject.Text") + " - Errorcode 017";
			}
			if (ErrorText.Contains("out of quota"))
			{
				return WebweaverResources.GetString("ErrorMessage.OutOfQuota.Text") + " - Errorcode 018";
			}
			if (ErrorText.Contains("folder not empty"))
			{
				return WebweaverResources.GetString("ErrorMessage.FolderNotEmpty.Text") + " - Errorcode 019";
			}
			if (ErrorText.Contains("Creation failed"))
			{
				return WebweaverResources.GetString("ErrorMessage.CreationFailed.Text") + " - Errorcode 020";
			}
			if (ErrorText.Contains("User could not be added"))
			{
				return WebweaverResources.GetString("ErrorMessage.UserCouldNotBeAdded.Text") + " - ErrorCode 021";
			}
			// Unrecognised text is passed through untranslated and without an error code.
			return ErrorText;
		}
	}
}

// Tests of the school file synchronisation: the column settings file and the teacher and
// extra-member files as the synchronisation reads them.
using System.IO;
using AdminClient;
using MideTec;
using Xunit;

namespace AdminClient.Tests
{
	public partial class SchoolFileSyncTests
	{
		[Fact]
		public void ColumnSettingsWithABadLaterValueFallBackToTheDefaults()
		{
			// The synchronisation reads its column settings from this fixed name in the
			// configuration folder.
			string settings = WebweaverConfigurationClass.ConfigFileStorePath + "administration_sync_columns.xml";
			// The first two values are numbers and the third, "two", is not; the asserts expect
			// the defaults for all of them, including the values read before the bad one.
			File.WriteAllText(settings, "<AdministrationSyncColumnSettings><AdditionalMemberCompleteNameColumn>2</AdditionalMemberCompleteNameColumn>"
				+ "<TeacherFirstNameColumn>1</TeacherFirstNameColumn><PupilNameColumn>two</PupilNameColumn></AdministrationSyncColumnSettings>");
			try
			{
				LusdFilesColumnSettings columns = new LusdFilesColumnSettings();

				Assert.Equal(1, columns.AdditionalMemberFileFormat["AdditionalMemberCompleteNameColumn"]);
				Assert.Equal(2, columns.TeacherFileFormatDictionary["FirstNameColumn"]);
				Assert.Equal(5, columns.PupilFileFormatDictionary["ClassTeacherColumn"]);
			}
			finally
			{
				// Deleted in finally so a failed assert leaves no settings file for later tests to
				// read.
				File.Delete(settings);
			}
		}

		[Fact]
		public void TeacherFileWithAnUpperCaseExtensionIsRead()
		{
			string teachers = Path.Combine(server.Folder, "TEACHERS.CSV");
			// Semicolon-separated file: a header line and one teacher, under an upper-case name
			// and extension.
			File.WriteAllLines(teachers, new[] { "Name;Vorname;Name_Komplett", "Müller;Thomas;Müller, Thomas" });

			Assert.True(LusdTeacher.ReadTeacherItemsFromFile(teachers, true));
			Assert.Single(LusdTeacher.LusdTeacherDictionary);
		}

		[Fact]
		public void ExtraMemberWithADoctorTitleIsRead()
		{
			string extra = Path.Combine(server.Folder, "extra.csv");
			File.WriteAllLines(extra, new[] { "Name_Komplett;Klasse", "Dr. Berg, Anna;5a" });
			// The flag set here is set back to false in finally, so later tests run without it.
			new LusdTeacher(true);
			try
			{
				// a refused row ends in a message box
				using (new DialogAnswerer(dialog => dialog.Close()))
				{
					Assert.True(LusdTeacher.ReadTeacherItemsFromFile(extra, true));
				}
				// Exactly one entry: the row whose name starts with the title "Dr." is read and
				// not refused.
				Assert.Single(LusdTeacher.LusdTeacherDictionary);
			}
			finally
			{
				new LusdTeacher(false);
			}
		}
	}
}

namespace AdminClient
{
	#region Using directives.
	
	using System;
	using Webweaver;
	using static Webweaver.MainForm;
	#endregion

	public class OwnPasswordGenerator
	{
		private static string AllowedUpperCharString = "ABCDEFGHJKLMNPQRSTUVWXYZ";
		private static string AllowedLowerCharString = "abcdefghijkmnopqrstuvwxyz";
		private static string AllowedNumberCharString = "0123456789";
		public OwnPasswordGenerator()
		{
		}
		public string GeneratePassword(int Length)
		{
			string Password = "";
            for(int i = 0; i <= Length-1; i++)
            {
                //Result ist eine Zufallszahl zwischen 0 und 12
                int Result = Webweaver.MainForm.WebweaverConfiguration.GetNextRandomNumber(0,12);
                int Index = 0;
                
                //Wenn das Result höchstens 4 ist, wird der Index aus den Großbuchstaben geholt.
                if(Result <= 4)
                {
                	
                	Index = Webweaver.MainForm.WebweaverConfiguration.GetNextRandomNumber(0,AllowedUpperCharString.Length-1);
                	Password = Password + AllowedUpperCharString[Index].ToString();
                }
                //Wenn das Result zwischen 4 und 8 ist, wird der Index aus den Kleinbuchstaben geholt
                if(Result > 4 && Result <= 8)
                {
                    Index = Webweaver.MainForm.WebweaverConfiguration.GetNextRandomNumber(0,AllowedLowerCharString.Length-1);
                    Password = Password + AllowedLowerCharString[Index].ToString();
                }
                //Ansonsten kommt der Index aus den Zahlen
                if(Result > 8 && Result <= 12)
                {
                    Index = Webweaver.MainForm.WebweaverConfiguration.GetNextRandomNumber(0,AllowedNumberCharString.Length-1);
                    Password = Password + AllowedNumberCharString[Index].ToString();
                }

            }
            


			return Password;

		}
		
		public string GeneratePassword()
		{
			return GeneratePassword(8);
		}
	}
}

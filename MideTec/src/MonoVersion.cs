using System;
using System.Reflection;

namespace MideTec
{
	public class MonoVersion
	{
		public MonoVersion ()
		{
		}
		#region Public Static Methods

		/// <summary>
		/// Get Used Mono-Version 
		/// </summary>
		/// <returns></returns>

		public static string GetMonoVersion()
		{
			
			if (WebweaverConfigurationClass.osVersion == "Windows")
			{
				return string.Empty;
			}
			
			//Get the Type for the Mono runtime
			Type type = Type.GetType("Mono.Runtime");
			if (type == null) return string.Empty;
			
			//Get the non-public, static method named "GetDisplayName"
			MethodInfo getDisplayName = type.GetMethod("GetDisplayName", BindingFlags.NonPublic | BindingFlags.Static);
			if (getDisplayName == null) return string.Empty;
			
			//Invoke the MethodInfo, ensuring that you pass in null for the first parameter
			//since the method is static, and have a null collection of other parameters.
			string displayName = (string)getDisplayName.Invoke(null, null);
			
			
			
			if (getDisplayName != null) return displayName.Remove(0, 5);
			return string.Empty;
		}
		
		#endregion Public Static Methods
		
	}
}

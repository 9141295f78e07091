namespace TordeRel
{
	/// <summary>
	/// A static class to hold the game settings.
	/// </summary>
	public static class TordeRelSettings
	{
		/// <summary>
		/// DebugInjection = false
		/// </summary>
		public static bool DebugInjection
		{
			// Both settings always read their defaults: Get ignores the key and Set stores
			// nothing, so assigned values are never read back.
			get { return Get ("DebugInjection", false); }
			set { Set ("DebugInjection", value); }
		}
		
		/// <summary>
		/// DebugInjectionPaths = 
		/// </summary>
		public static string DebugInjectionPaths
		{
			get { return Get ("DebugInjectionPaths", string.Empty); }
			set { Set ("DebugInjectionPaths", value); }
		}
		

		
		#region Setter and Getter
		
		/// <summary>
		/// Gets the value. Always returns the default value.
		/// </summary>
		/// <returns>The default value</returns>
		/// <param name="key">Key.</param>
		/// <param name="defaultValue">Default value.</param>
		static bool Get (string key, bool defaultValue)
		{
			return defaultValue;
		}


		/// <summary>
		/// Sets the value. The value is not stored.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		static void Set (string key, bool value)
		{
		}

		/// <summary>
		/// Returns the given default unchanged, null included.
		/// </summary>
		static string Get (string key, string defaultValue)
		{
			return defaultValue;
		}

		static void Set (string key, string value)
		{
		}
		#endregion
	}
}

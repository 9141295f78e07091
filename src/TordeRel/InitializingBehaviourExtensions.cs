namespace TordeRel
{
	public static class InitializingBehaviourExtensions
	{
		/// <summary>
		/// Calls back at once when obj is already initialized, else once it is.
		/// </summary>
		public static void WhenInitialized(this IInitializingBehaviour obj, Initialized callback)
		{
			if (obj.InitializationState == InitializationState.Initialized)
			{
				callback(obj);
			}
			else
			{
				obj.Initialized += callback;
			}
		}
	}
}

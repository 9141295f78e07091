/*
 * Internal contract for objects with an Initialize call and an initialized query.
 */
namespace TordeRel {
	internal interface IInitializable
	{
		void Initialize();	
		
		bool IsInitialized();
	}
}

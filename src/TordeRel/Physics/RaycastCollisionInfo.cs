/*
 * An empty class in the physics namespace, with no members.
 */
namespace TordeRel.Physics
{
	public class RaycastCollisionInfo
	{
	}
}

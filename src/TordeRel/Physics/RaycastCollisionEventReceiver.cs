/*
 * Lets an object choose a raycast collision outcome: stop, pass through, bounce or no collision,
 * with zero as Undefined.
 */
using TordeRel;


namespace TordeRel.Physics
{
	public interface IRaycastCollisionEventReceiver
	{
		RaycastCollisionResult OnRaycastCollision(RaycastCollisionInfo info);
	}

	public enum RaycastCollisionResult {
		Undefined = 0,
		NoCollision = 1,
		DoNotMoveFurther = 2,
		PassThrough = 3,
		Bounce = 4
	}
}

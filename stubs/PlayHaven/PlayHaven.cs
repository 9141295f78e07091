// Stand-in for the PlayHaven SDK's types (a plug-in that can't be had here), named by the
// project's PlayHaven delegates.
namespace PlayHaven
{
	public class Error
	{
	}

	public class Reward
	{
	}

	public class Purchase
	{
	}
}

/// <summary>
/// Lets callers assign a member name through a write-only property.
/// </summary>
public interface IMemberName
{
		string MemberName {
				set;
		}
}

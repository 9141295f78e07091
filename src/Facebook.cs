using System;

/// <summary>
/// State of authorization
/// </summary>
public enum FacebookAuthorizerState
{
	notAuthorized,

	pendingAuthorize,

	authorized,

	errorAuthorize,

	errorUnkown

}

/// <summary>
/// Enumeration to regulate the authorization behavior
/// </summary>
public enum FacebookSessionLoginBehavior
{
	SSO_ONLY,
	SSO_WITH_FALLBACK,
	SUPPRESS_SSO
}

public enum FacebookSessionDefaultAudience
{
	None,
	OnlyMe,
	Friends,
	Everyone
}

/// <summary>
/// Interface which should be fulfilled by any authorizer implementation
/// </summary>
public interface IFacebookAuthorizer
{
	
	/// <summary>
	/// The authorization succeeded event.
	/// </summary>
	event EventHandler AuthorizationSucceeded;
	
	/// <summary>
	/// The authorization failed event.
	/// </summary>
	event EventHandler AuthorizationFailed;
	
	/// <summary>
	/// The state of authorization
	/// </summary>
	/// <value>
	/// The state.
	/// </value>
	FacebookAuthorizerState state { get; }

	/// <summary>
	/// Authorize application
	/// </summary>
	/// <param name="applicationId">
	/// A <see cref="System.String"/>
	/// Fecebook application Id.
	/// </param>
	/// <param name="readPermissions">
	/// A <see cref="System.String"/>
	/// Permissions (all types of permissions)
	/// null permissions are ignored.
	/// </param>
	/// <param name="publishPermissions">
	/// A <see cref="System.String"/>
	/// Permissions (only for write access)
	/// null permissions are ignored.
	/// </param>
	void Authorize(string applicationId, string[] readPermissions, string[] publishPermissions, string urlSchemeSuffix);
	
	/// <summary>
	/// return state of valid authentication (or if token is still valid)
	/// </summary>
	bool IsValidSession();
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update();
	
	/// <summary>
	/// Reset this instance.
	/// </summary>
	void Reset();

	/// <summary>
	/// Raises the application focus event.
	/// </summary>
	/// <param name="hasFocus">If set to <c>true</c> has focus.</param>
	void OnApplicationFocus(bool hasFocus);
	
}

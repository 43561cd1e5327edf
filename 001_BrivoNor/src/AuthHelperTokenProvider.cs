/*
 * Supplies Kiota bearer tokens from an AuthHelper's signed-in state, only for requests aimed at
 * the configured API origin. For such requests it waits frame by frame until pending sign-in work
 * finishes, confirms the user is still signed in, then returns the access token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Torranor.OIDC;
using Microsoft.Kiota.Abstractions.Authentication;
using UnityEngine;

public sealed class AuthHelperTokenProvider : IAccessTokenProvider {
	private readonly AuthHelper _helper;
	private readonly Uri _allowedApi;

	public AllowedHostsValidator AllowedHostsValidator { get; } = new();
    
	public AuthHelperTokenProvider(AuthHelper authHelper, string apiBaseUrl) {
		_helper = authHelper ?? throw new ArgumentNullException(nameof(authHelper));
		_allowedApi = new Uri(apiBaseUrl);
	}

	public async Task<string> GetAuthorizationTokenAsync(
		Uri uri,
		Dictionary<string, object> additionalAuthenticationContext = null,
		CancellationToken cancellationToken = default
	) {
		cancellationToken.ThrowIfCancellationRequested();

		if (!IsAllowedApi(uri)) {
			// Kiota only injects the bearer token when this provider returns one.
			// Returning Empty leaves non-API requests unauthenticated.
			return string.Empty;
		}

		if (_helper.State is not SignedIn signedIn) {
			throw new InvalidOperationException("The user is not authenticated.");
		}

		// Polls once per Unity frame; cancelling the token ends the wait with an exception.
		while (signedIn.IsDoingWork) {
			await Awaitable.NextFrameAsync(cancellationToken);
		}

		// The helper's state can change during the wait, so sign-in is checked again.
		if (_helper.State is not SignedIn) {
			throw new InvalidOperationException("The user is not authenticated.");
		}

		string accessToken = signedIn.State.AccessToken;
		if (string.IsNullOrWhiteSpace(accessToken)) {
			throw new InvalidOperationException("No Keycloak access token is available.");
		}

		return accessToken;
	}

	private bool IsAllowedApi(Uri uri) {
		return string.Equals(uri.Scheme, _allowedApi.Scheme, StringComparison.OrdinalIgnoreCase)
			&& string.Equals(uri.Host, _allowedApi.Host, StringComparison.OrdinalIgnoreCase)
			&& uri.Port == _allowedApi.Port;
	}
}

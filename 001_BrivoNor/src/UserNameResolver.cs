using System;
using UnityEngine;

/// <summary>
/// Resolves the player's first name from the identity claims, in
/// order of preference.
/// </summary>
public static class UserNameResolver
{
    // Listed in order of preference, most to least personal.
    private static readonly string[] NameClaimTypes =
    {
        "given_name",
        "name",
        "preferred_username",
        "nickname",
    };

    /// <summary>
    /// Returns null when the backend is missing, no claim has a value, or reading the claims
    /// throws.
    /// </summary>
    public static string Resolve()
    {
        var backend = BackendManager.Instance;
        if (backend == null) return null;

        try
        {
            foreach (var claimType in NameClaimTypes)
            {
                if (backend.TryGetClaim(claimType, out var value) && !string.IsNullOrWhiteSpace(value))
                {
                    return value.Trim();
                }
            }

            if (backend.TryGetClaim("email", out var email) && !string.IsNullOrWhiteSpace(email))
            {
                var at = email.IndexOf('@');
                return at > 0 ? email.Substring(0, at) : email.Trim();
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning($"Could not resolve the user name: {e.Message}");
        }

        return null;
    }
}

using System;
using System.Threading.Tasks;

namespace Torranor.OIDC
{
    /// <summary>
    /// Where the sign-in stands: <see cref="SignedOut"/> or <see cref="SignedIn"/>.
    /// </summary>
    public interface IAuthState
    {
        /// <summary>True while a sign-in, registration or token refresh is running.</summary>
        bool IsDoingWork { get; }
    }

    /// <summary>
    /// The tokens of one session, as the provider's token endpoint returned them; also the cache
    /// file's content.
    /// </summary>
    public sealed class AuthSession
    {
        public string IdentityToken { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        /// <summary>When the access token expires, in UTC.</summary>
        public DateTime ExpiresAt { get; set; }
    }

    public sealed class SignedOut : IAuthState
    {
        private readonly AuthHelper _helper;

        internal SignedOut(AuthHelper helper)
        {
            _helper = helper;
        }

        public bool IsDoingWork { get; private set; }

        /// <summary>
        /// Signs in through the provider's login page in the system browser. True once the helper's
        /// State is SignedIn; false when the user cancels or the provider refuses.
        /// </summary>
        public Task<bool> AuthenticateAsync() => RunAsync("auth");

        /// <summary>As <see cref="AuthenticateAsync"/>, through the provider's registration page.</summary>
        public Task<bool> RegisterAsync() => RunAsync("registrations");

        private async Task<bool> RunAsync(string endpoint)
        {
            if (IsDoingWork || _helper.State != this)
                return false;

            IsDoingWork = true;
            try
            {
                return await _helper.SignInThroughBrowserAsync(endpoint);
            }
            finally
            {
                IsDoingWork = false;
            }
        }
    }

    public sealed class SignedIn : IAuthState
    {
        private readonly AuthHelper _helper;

        internal SignedIn(AuthHelper helper, AuthSession state)
        {
            _helper = helper;
            State = state;
        }

        /// <summary>Replaced by each refresh, so a holder of this object always reads the latest tokens.</summary>
        public AuthSession State { get; internal set; }

        public bool IsDoingWork { get; internal set; }

        /// <summary>
        /// Switches the helper to SignedOut and drops the cached session before returning; the
        /// provider's session is ended in the background.
        /// </summary>
        public void LogOut() => _helper.LogOut(this);
    }
}

// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using UnityEngine;

namespace Player.Scenes
{
    /// <summary>The first scene: the privacy screen with sign-in and register, the settings panel and the connection banner.</summary>
    internal static class RegisterRoomScene
    {
        public static void Build()
        {
            var canvas = Ui.Canvas();
            var privacy = Ui.Obj("PrivacyScreen", canvas);
            Ui.Text(privacy.transform, "PrivacyPolicy", "Privacy policy");
            var signIn = Ui.Pressable(privacy.transform, "SignIn", "Sign in");
            var register = Ui.Pressable(privacy.transform, "Register", "Register");
            var loading = Ui.Obj("LoadingPopup", canvas);
            Ui.Text(loading.transform, "LoadingText", "Loading...");
            Ui.Image(loading.transform, "Spinner", "Spinner").gameObject.AddComponent<LoadingSpinner>();
            Ui.Set(Ui.Add<AuthenticationManager>("Authentication", canvas), ("_mainScreen", Ui.Obj("MainScreen", canvas)),
                ("_privacyPolicyScreen", privacy), ("_signInButton", signIn), ("_registerButton", register), ("_loadingPopup", loading),
                ("_introLevelData", Flow.SignedIn()));
            Ui.Settings(canvas);
            Ui.Set(Ui.Add<InternetStatusUI>("InternetStatus", canvas),
                ("lostConnectionText", Ui.Text(canvas, "NoConnection", "No internet connection").gameObject));
            Ui.Fade(canvas);
            Ui.Sounds("click");
        }
    }
}

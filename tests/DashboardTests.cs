/*
 * Checks the dashboard through HostRun. Each test signs a user in by calling fireBaseManager's
 * InitializeFirebase, then drives the controls with click, set and call commands. The assertions
 * read the lines that show prints. Open panels are expected to refuse taps on the dashboard behind
 * them, and the host reports a refused tap as "<name> takes no tap". Volumes are expected to
 * survive a scene load but not clear data or logout.
 */
using Xunit;

namespace Tests
{
    public class DashboardTests
    {
        [Fact]
        public void SignInGivesANewUserADashboardWith6000Coins()
        {
            // A new user starts with 6000 coins, level 0 and the first avatar.
            string shown = new HostRun(HostRun.SignIn("newcomer")).Show();
            Assert.Contains("coins: text \"6000\"", shown);
            Assert.Contains("level: text \"0\"", shown);
            Assert.Contains("Avatar: image avatar0", shown);
        }

        [Fact]
        public void RewardedVideoAddsCoinsThatAKnownUserLoadsAgain()
        {
            // The video plus a 10 s wait is expected to add 100 coins (6000 to 6100). Logout
            // clears PlayerPrefs (see the logout test), so the 6100 seen after signing in again
            // must come from the user's own record.
            var run = new HostRun(HostRun.SignIn("viewer"), "click video", "wait 10");
            Assert.Contains("coins: text \"6100\"", run.Show());
            run.Do("click logout", HostRun.SignIn("viewer"));
            Assert.Contains("coins: text \"6100\"", run.Show());
        }

        [Fact]
        public void InfoPanelTakesTheInputUntilItCloses()
        {
            var run = new HostRun(HostRun.SignIn("reader"), "click infoButton");
            Assert.Contains("info: animator show", run.Show());
            Assert.Contains("playAI takes no tap", run.Do("click playAI"));
            // Exit inside the info panel is expected to quit, which run.Quit reads from the host.
            run.Do("click infoClose", "click exit");
            Assert.Contains("info: animator hide", run.Show());
            Assert.True(run.Quit);
        }

        [Fact]
        public void SettingsPanelBlocksTheDashboardWhileShown()
        {
            var run = new HostRun(HostRun.SignIn("tuner"), "click settingsButton");
            Assert.Contains("settings: animator show", run.Show());
            Assert.Contains("logout takes no tap", run.Do("click logout"));
            run.Do("click settingsClose", "click logout");
            // Once the panel closes, logout goes through and the dashboard, with its coins line,
            // is gone.
            Assert.DoesNotContain("coins:", run.Show());
        }

        [Fact]
        public void VolumesComeBackWhenASceneLoadsAndClearDataResetsThem()
        {
            // playOnline loads another scene, and the sliders there are expected to show the
            // values set before it.
            var run = new HostRun(HostRun.SignIn("listener"), "click settingsButton", "set musicSlider 0.4", "set audioSlider 0.7", "click settingsClose", "click playOnline");
            string shown = run.Show();
            Assert.Contains("musicSlider: slider 0.4", shown);
            Assert.Contains("audioSlider: slider 0.7", shown);
            run.Do("click settingsButton", "click clearData", "click settingsClose", "click back");
            shown = run.Show();
            Assert.Contains("coins:", shown);
            // After clear data and back, the dashboard returns but the 0.4 music volume does not.
            Assert.DoesNotContain("musicSlider: slider 0.4", shown);
        }

        [Fact]
        public void LogoutClearsPlayerPrefsAndReturnsToSignIn()
        {
            var run = new HostRun(HostRun.SignIn("leaver"), "click settingsButton", "set musicSlider 0.5", "click settingsClose", "click logout");
            // An empty show is what the sign-in scene gives, as after edit profile below.
            Assert.Equal("", run.Show());
            run.Do(HostRun.SignIn("leaver"));
            string shown = run.Show();
            // With PlayerPrefs cleared by logout, the music slider falls back to 1.
            Assert.Contains("musicSlider: slider 1", shown);
            Assert.DoesNotContain("musicSlider: slider 0.5", shown);
        }

        [Fact]
        public void InvitesAreOnlyForFacebookLogins()
        {
            Assert.Contains("inviteFriends takes no tap", new HostRun(HostRun.SignIn("local")).Do("click inviteFriends"));
            // The host's call also reaches static classes by full name, so the login type is set
            // in PlayerPrefs before sign-in.
            var run = new HostRun("call UnityEngine.PlayerPrefs SetString loginType facebook", HostRun.SignIn("friendly"));
            Assert.Contains("Facebook invite: Come play this great game with me", run.Do("click inviteFriends"));
        }

        [Fact]
        public void EditProfileOpensSceneOne()
        {
            var run = new HostRun(HostRun.SignIn("editor"), "click settingsButton", "click editProfile");
            Assert.Equal("", run.Show());
        }
    }
}

/*
 * Tests connecting, signing in and out, and the saved token against the shared Server from
 * StandInServer. Each test starts from SignedIn, which initializes the singleton manager, points
 * its routes at the server's port and signs in. The manager, the ApplicationDataManager settings
 * and the Server collections all carry state from one test to the next.
 */
using System;
using IXVEVO.SCCM.Asset;
using IXVEVO.SCCM.DalvoTec;
using Newtonsoft.Json;
using Xunit;
using static Backend.Tests.StandInServer;

namespace Backend.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void Initialize_signs_in_from_the_saved_token()
        {
            var manager = SignedIn();
            // The token that SignIn saved is read before the manager's copy is cleared. The later
            // check can then only pass if Initialize restored the token from the settings.
            var saved = JsonConvert.DeserializeObject<INTERNAL_Token>(ApplicationDataManager.Instance.SELBELIA_Token);
            manager.access_token = null;
            // Without resetting the IsInitialized flag, Initialize would not run again and the
            // saved token would not be read back.
            ForgetInitialize();

            Assert.Same(manager, manager.Initialize(new Uri(Url)));
            // As in Connect, the port is set after Initialize so that calls reach the server.
            manager.selbeliaAPI.Port = ":" + Port + "/";

            Assert.Equal(saved.access_token, manager.access_token.access_token);
            // A successful call shows the server accepts the restored token.
            Assert.NotNull(manager.GetLicensesDetails().Result);
        }

        [Fact]
        public void SignIn_keeps_the_token_and_saves_it_with_the_user_name()
        {
            var manager = SignedIn();

            Assert.Contains(manager.access_token.access_token, Server.tokens);
            var settings = ReloadSettings();
            Assert.Equal(Server.UserName, settings.SELBELIA_Username);
            Assert.Equal(manager.access_token.access_token, JsonConvert.DeserializeObject<INTERNAL_Token>(settings.SELBELIA_Token).access_token);
        }

        [Fact]
        public void SignOut_revokes_the_token_and_clears_it_in_the_settings()
        {
            var manager = SignedIn();
            var token = manager.access_token.access_token;

            manager.SignOut().Wait();

            Assert.DoesNotContain(token, Server.tokens);
            Assert.Null(manager.access_token);
            Assert.Equal("", ReloadSettings().SELBELIA_Token);
        }

        [Fact]
        public void IsAuthenticated_only_while_the_saved_token_reaches_the_server()
        {
            var manager = SignedIn();
            Assert.True(manager.isAuthenticated(Url).Result);

            // Dropping the token on the server makes it stale while the manager still holds it, so
            // the check must now fail.
            Server.tokens.Remove(manager.access_token.access_token);
            Assert.False(manager.isAuthenticated(Url).Result);

            // With no saved token at all, isAuthenticated is expected to return false rather than
            // throw.
            ApplicationDataManager.Instance.SELBELIA_Token = null;
            Assert.False(manager.isAuthenticated(Url).Result);
        }

        [Fact]
        public void GetLastError_gives_the_status_of_the_last_call()
        {
            var manager = SignedIn();
            // The last error is set to 0 first, so a 200 can only come from the GetAllDeviceList
            // call.
            manager.SetLastError(0);

            manager.GetAllDeviceList().Wait();

            Assert.Equal(200, manager.GetLastError());
        }
    }
}

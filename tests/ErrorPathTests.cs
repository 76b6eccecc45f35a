/*
 * Covers failures: a rejected sign-in, a call made with no token, Initialize with no server, and a
 * policy saved without config items.
 */
using System;
using System.Linq;
using IXVEVO.SCCM.DalvoTec;
using IXVEVO.Selbelia.Web.PolicyMgmt;
using Xunit;
using static Backend.Tests.StandInServer;

namespace Backend.Tests
{
    /// <summary>
    /// The rules and error paths the jobs rest on.
    /// </summary>
    public class ErrorPathTests
    {
        [Fact]
        public void A_wrong_password_ends_in_SELBELIAException_for_SignIn()
        {
            var manager = Connect();

            // SignIn's task faults, so Wait wraps the failure in an AggregateException. Flatten
            // reaches the SELBELIAException, which records the command and keeps the WebException
            // as its cause.
            var error = Assert.Throws<AggregateException>(() => manager.SignIn(Server.UserName, "wrong").Wait());

            var exception = Assert.IsType<SELBELIAException>(error.Flatten().InnerException);
            Assert.Equal(CMD.SignIn, exception.command);
            Assert.IsType<System.Net.WebException>(exception.InnerException);
        }

        [Fact]
        public void A_call_before_sign_in_sends_nothing_and_returns_null()
        {
            var manager = SignedIn();
            manager.access_token = null;
            // LastPath is cleared so that finding it still null proves no request was sent.
            Server.LastPath = null;

            Assert.Null(manager.GetAllDeviceList().Result);
            Assert.Null(Server.LastPath);
        }

        [Fact]
        public void Initialize_with_a_null_string_throws_server_not_configured()
        {
            // Initialize is reset to run again. The finally block reconnects so the shared
            // singleton still works for later tests even if an assertion fails.
            ForgetInitialize();
            try {
                var error = Assert.Throws<SELBELIAException>(() => SELBELIAManager.Instance.Initialize((string)null));
                Assert.Equal("Server not configured", error.Message);
                // A null Uri is expected to give null rather than an exception.
                Assert.Null(SELBELIAManager.Instance.Initialize((Uri)null));
            } finally {
                Connect();
            }
        }

        [Fact]
        public void SavePolicy_sends_Invalid_and_keeps_the_config_items_when_none_are_given()
        {
            var manager = SignedIn();
            // NewPolicy has already saved ConfigJson as the policy's content.
            var id = NewPolicy(manager, "Invalid");
            var details = manager.GetPolicyAsync(id).Result;

            // With null config and the last argument false, the state becomes Invalid while the
            // stored ConfigJson stays unchanged.
            manager.SavePolicy(details, null, id, false).Wait();

            var saved = Server.policies.Single(p => p.id == id);
            Assert.Equal("Invalid", saved.policyState);
            Assert.Equal(ConfigJson, saved.policyConfigItems);
        }
    }
}

/*
 * Plain string-field holders for a sign-in request and the token reply. Json.NET matches the
 * snake-case names directly to reply keys.
 */
namespace IXVEVO.SCCM.DalvoTec
{
    public class Data_Login
    {
        public string UserName;
        public string Password;

        public Data_Login()
        {

        }
    }

    public class INTERNAL_Token
    {
        public string access_token;
        public string token_type;
        /// <summary>
        /// Kept as text, so turning it into a number is up to the caller.
        /// </summary>
        public string expires_in;
        public string refresh_token;
        public string role;

        public INTERNAL_Token()
        {

        }
    }
}

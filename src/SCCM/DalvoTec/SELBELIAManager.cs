/*
 * Wraps a management REST service behind a lazily created instance: callers read Instance, call
 * Initialize with the server address and sign in, then call one method per server operation. Most
 * operations start a thread-pool task that serializes any argument to JSON, writes any per-item
 * path into the shared APIInfo entry for its command, and blocks on ExecuteSMAPIAsync. That helper
 * sends the request with the bearer token and returns the reply text. URL, access_token and the
 * last HTTP status are fields shared across calls, and the token's raw JSON is persisted through
 * ApplicationDataManager. ExecuteDummyAPI answers commands from JSON files that InitialzeDummy
 * copies into a working folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.AccessControl;
using System.Text;
using System.Threading.Tasks;

using IXVEVO.SCCM.Asset;
using IXVEVO.Selbelia.Web.Authentication;
using IXVEVO.Selbelia.Web.CredentialMgmt;
using IXVEVO.Selbelia.Web.DeviceMgmt;
using IXVEVO.Selbelia.Web.DiscoveryMgmt;
using IXVEVO.Selbelia.Web.GroupMgmt;
using IXVEVO.Selbelia.Web.LicenseMgmt;
using IXVEVO.Selbelia.Web.PolicyMgmt;
using IXVEVO.Selbelia.Web.ReportsMgmt;
using IXVEVO.Selbelia.Web.SystemMgmt;
using IXVEVO.Selbelia.Web.TaskMgmt;
using Newtonsoft.Json;
using Device = IXVEVO.Selbelia.Web.DeviceMgmt.Device;

namespace IXVEVO.SCCM.DalvoTec
{    
    /// <summary>
    /// The only constructor is private, so the instance always comes from Instance. Network calls
    /// need Initialize (or isAuthenticated) to have set URL and Initialize to have created
    /// selbeliaAPI. Every command other than SignIn also needs access_token, which the public
    /// SignIn or a saved token supplies.
    /// </summary>
    [SuppressMessage("ReSharper", "CommentTypo")]
    [SuppressMessage("ReSharper", "UnusedVariable")]
    [SuppressMessage("ReSharper", "UseArrayEmptyMethod")]
    public class SELBELIAManager
    {                                
        #region Global Variables

        /// <summary>
        /// Backing field for Instance; it is assigned on the first read and then kept for the life
        /// of the process.
        /// </summary>
        private static SELBELIAManager _Instance;
        public static SELBELIAManager Instance
        {
            get
            {
                // The manager is created on first access and the same object is returned
                // afterwards, so every caller shares URL, access_token and errorCode.
                if (_Instance == null) {
                    _Instance = new SELBELIAManager();
                }
                return _Instance;
            }            
        }

        /// <summary>
        /// A relative path, so Directory.GetFiles in InitialzeDummy resolves it against the
        /// process's current directory, not the assembly folder. It holds the seed JSON files that
        /// are copied into workingdummypath.
        /// </summary>
        private string initialdummyPath = @".\\InitialJson\\";        // for demo        
        /// <summary>
        /// Set only by InitialzeDummy to the WorkingJson folder under the roaming application-data
        /// folder. It is null until that method runs, and ExecuteDummyAPI reads and rewrites the
        /// files inside it.
        /// </summary>
        private string workingdummypath;

        /// <summary>
        /// Parsed sign-in reply. Its access_token string goes into the Authorization header of
        /// every request except SignIn. While it is null, the request helpers skip the call and
        /// return null or 0.
        /// </summary>
        public INTERNAL_Token access_token;  //제조사 API Token
        /// <summary>
        /// Base server address. Each request address is this string, selbeliaAPI.Port and the
        /// command path joined with nothing added between them. isAuthenticated also overwrites it
        /// directly.
        /// </summary>
        public string URL;
        /// <summary>
        /// Command table whose info dictionary maps each CMD to an APIInfo holding the HTTP method,
        /// path and command. Format strings such as GetPolicyURI are used to fill per-item paths
        /// into those shared entries.
        /// </summary>
        public HPSMAPI selbeliaAPI;

        /// <summary>
        /// Static, so once one Initialize call has completed, later calls on either overload return
        /// early and keep the first address.
        /// </summary>
        private static bool IsInitialized;

        // for Demo
        public static bool dummyprepared = false;

        /// <summary>
        /// Last HTTP status stored by the request helpers, and 0 after Initialize. HttpWebRequest
        /// throws for error statuses before the status line here is reached, so failed requests
        /// leave the previous value in place.
        /// </summary>
        private int errorCode;

        /// <summary>
        /// Shared configuration store for the saved token JSON, user name, server version and
        /// cached display strings. Each change made to it in this class is followed by SaveConfig
        /// so that it persists.
        /// </summary>
        private ApplicationDataManager appmanager = ApplicationDataManager.Instance;

        #endregion        

        /// <summary>
        /// Private so that Instance is the only way to obtain the manager.
        /// </summary>
        private SELBELIAManager()        { }        

        #region SELBELIAManagerInterface          

        // ReSharper disable once UnusedMethodReturnValue.Global
        public SELBELIAManager Initialize(string SMURL)
        {
            // The check is on a static flag, so repeat calls do nothing and the first address
            // stays in effect.
            if (IsInitialized) {
                return this;
            }

            // A null address throws a SELBELIAException tagged AnyCommand, whereas the Uri
            // overload returns null instead.
            if (SMURL == null) {
                throw new SELBELIAException("Server not configured", new NullReferenceException(), CMD.AnyCommand, null);
            }

            // The address is stored exactly as given, so any trailing slash stays in front of the
            // port and path that each request appends.
            URL = SMURL;            
            selbeliaAPI = new HPSMAPI();

            // Replaces the process-wide certificate callback before any request is made.
            EnableTrustedHosts();                                                
            // A token saved by an earlier sign-in is parsed back into access_token, so calls work
            // without signing in again. With no saved token, access_token stays null and every
            // request except SignIn returns null.
            if (appmanager.SELBELIA_Token != null) {                
                SignIn();                
            }

            // The flag is set only after the setup above completes. An exception thrown by SignIn
            // therefore leaves the manager uninitialized, and the next call runs the setup again.
            IsInitialized = true;
            errorCode = 0;
            return this;
        }

        // ReSharper disable once UnusedMethodReturnValue.Global
        public SELBELIAManager Initialize(Uri SMURL)
        {
            if (IsInitialized) {
                return this;
            }

            // Returns null rather than throwing and leaves IsInitialized false, so a later call
            // can still configure the address.
            if (SMURL == null) {
                return null;
            }

            // A Uri with no path prints with a single trailing slash. TrimEnd strips that slash
            // and any other slashes at the end, so the port and command path append cleanly.
            URL = SMURL.ToString().TrimEnd('/');
            selbeliaAPI = new HPSMAPI();

            EnableTrustedHosts();            
            if (appmanager.SELBELIA_Token != null) {                
                SignIn();
            }

            IsInitialized = true;
            errorCode = 0;
            return this;
        }

        // ReSharper disable once RedundantVerbatimPrefix
        [Conditional("DEMO_MODE")]
        public void InitialzeDummy()
        {
            // The Conditional attribute drops every call to this method unless DEMO_MODE is
            // defined where the call is compiled. The working copies go under the roaming
            // application-data folder, so changes made by ExecuteDummyAPI persist there until this
            // method runs again.
            workingdummypath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            workingdummypath = Path.Combine(workingdummypath, @"WorkingJson");

            // A new folder is created with a rule that gives the local Users group full control.
            // An existing folder has its top-level files deleted, while subfolders are left alone,
            // so the copy below starts from the seed set.
            if (Directory.Exists(workingdummypath) == false) {
                var dirSecurity = new DirectorySecurity();
                dirSecurity.AddAccessRule(new FileSystemAccessRule("Users", FileSystemRights.FullControl, AccessControlType.Allow));
                // ReSharper disable once AssignNullToNotNullAttribute
                Directory.CreateDirectory(workingdummypath, dirSecurity);
            } else {
                foreach (string strSourcePath in Directory.GetFiles(workingdummypath)) {
                    // ReSharper disable once AssignNullToNotNullAttribute
                    File.Delete(Path.Combine(workingdummypath, Path.GetFileName(strSourcePath)));
                }
            }

            // Each seed file is copied with overwrite enabled. The top level of the working folder
            // therefore ends up holding the seed files' current contents.
            foreach (string strSourcePath in Directory.GetFiles(initialdummyPath)) {
                // ReSharper disable once AssignNullToNotNullAttribute
                File.Copy(strSourcePath, Path.Combine(workingdummypath, Path.GetFileName(strSourcePath)), overwrite: true);
            }

            // Static flag, set only after every copy has succeeded; an exception from any file
            // operation above leaves it false.
            dummyprepared = true;
        }

        /// <summary>
        /// Lets a caller overwrite the status stored by the request helpers. The next request that
        /// gets a response replaces the value again.
        /// </summary>
        public void SetLastError(int errorCode)
        {
            this.errorCode = errorCode;
        }

        /// <summary>
        /// Returns the status of the latest request that received a response, or 0 after
        /// Initialize, or whatever SetLastError stored since then. Concurrent calls all write this
        /// one field, so the value reflects whichever call finished last.
        /// </summary>
        public int GetLastError()
        {
            return errorCode;
        }

        /// <summary>
        /// Installs a ServicePointManager callback that ignores the sender, certificate and chain,
        /// and approves a server certificate only when the platform reported no SslPolicyErrors.
        /// Because the setting is static, it replaces any callback set elsewhere in the process for
        /// every HttpWebRequest connection.
        /// </summary>
        public void EnableTrustedHosts()
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => errors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Posts a form-encoded password grant and parses the JSON reply into access_token. It then
        /// persists the raw reply and the user name through appmanager and returns true; it returns
        /// false when the helper yields null. Null credentials are sent as empty values. Each value
        /// is percent-encoded, so a password of a&amp;b=c goes out as a%26b%3Dc and cannot split
        /// the form fields. A failed request surfaces as an AggregateException wrapping the
        /// helper's SELBELIAException.
        /// </summary>
        public Task<bool> SignIn(string UserName, string Password)
        {
            return Task<bool>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {                    
                    var param = new StringBuilder();
                    param.Append("grant_type=password");
                    param.Append("&UserName=" + Uri.EscapeDataString(UserName ?? ""));
                    param.Append("&Password=" + Uri.EscapeDataString(Password ?? ""));

                    // SignIn is the one command the helpers send without an Authorization header
                    // and with the form-urlencoded content type, which matches the field string
                    // built above.
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.SignIn], param.ToString());
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {
                        access_token = JsonConvert.DeserializeObject<INTERNAL_Token>(result, jsonSettings);
                        // The raw reply text is stored rather than the parsed object, so the
                        // private SignIn can rebuild access_token from it when Initialize next
                        // runs.
                        appmanager.SELBELIA_Token = result;
                        appmanager.SELBELIA_Username = UserName;
                        appmanager.SaveConfig();

                        return true;
                    }

                    return false;

                } catch (Exception ex) {
                    throw;
                }
            });
        }

        /// <summary>
        /// Rebuilds access_token from the token JSON saved by the public SignIn, using the same
        /// serializer settings and making no request. Initialize calls it only when a saved token
        /// is present.
        /// </summary>
        private void SignIn()
        {
            var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
            access_token = JsonConvert.DeserializeObject<INTERNAL_Token>(appmanager.SELBELIA_Token, jsonSettings);            
        }

        /// <summary>
        /// Sends the current token back to the server as a TokenDetails body, then clears
        /// access_token along with the saved token and user name. access_token is read before the
        /// request, so this needs a signed-in state. If the request throws, Wait rethrows before
        /// the clearing lines run, and the local sign-in stays in place after a failed sign-out.
        /// </summary>
        public Task SignOut()
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {                    
                    var param = new TokenDetails();
                    param.tokenType = "Bearer";
                    // The token string is sent with the type labels Bearer and Access and
                    // serialized as JSON; null members are omitted.
                    param.token = access_token.access_token;
                    param.tokenUsageType = "Access";

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.SignOut], JsonConvert.SerializeObject(param, jsonSettings));
                    // The reply text is never read; only the completion of the request matters
                    // before local state is cleared.
                    task.Wait();

                    access_token = null;
                    appmanager.SELBELIA_Token = "";
                    appmanager.SELBELIA_Username = "";
                    appmanager.SaveConfig();

                } catch (Exception ex) {
                    throw;
                }
            });
        }

        // ReSharper disable once CommentTypo
        // ReSharper disable once IdentifierTypo
        // ReSharper disable once UnusedMethodReturnValue.Global
        public Task<List<Device>> GetAllDeviceList()
        {
            // Requests the device list with no body and deserializes the reply. When the helper
            // returns null (no token), the result is null rather than an empty list.
            return Task<List<Device>>.Factory.StartNew(() => {
                // ForceJSONSerializePrivatesResolver together with NullValueHandling.Ignore is
                // rebuilt in each method and used in both directions. Null members are left out of
                // request bodies and skipped when replies are read.
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {                    
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetAllDeviceList], null);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                                                
                        return JsonConvert.DeserializeObject<List<Device>>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    // The rethrow keeps the AggregateException raised by Wait. A caller awaiting
                    // this task therefore receives an AggregateException whose inner exception is
                    // the SELBELIAException built by the helper; the other operations behave the
                    // same way.
                    throw;
                }
                return null;
            });
        }            

        /// <summary>
        /// Sends the device IDs as a JSON array body such as ["a","b"]. No reply is read, so
        /// finishing without an exception is the only sign of success.
        /// </summary>
        public Task DeleteDevices(List<string> deviceIDs)
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.DeleteDevices], JsonConvert.SerializeObject(deviceIDs, jsonSettings));
                    task.Wait();

                } catch (Exception ex) {
                    throw;
                }                
            });
        }     

        // ReSharper disable once UnusedMethodReturnValue.Global
        public Task<Job> VerifyJobs(VerifyDevices verify)
        {
            // Serializes the verification request, posts it under CMD.VerifyJobs and returns the
            // server's reply parsed as a Job, or null when the helper returns null.
            return Task<Job>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    string param = JsonConvert.SerializeObject(verify, jsonSettings);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.VerifyJobs], param);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<Job>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }        
        
        /// <summary>
        /// Fetches the policy summaries and returns null, not an empty list, when no token is set.
        /// </summary>
        public Task<List<Policy>> GetAllPoliciesAsync()
        {
            return Task<List<Policy>>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {                    
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetAllPolicies], null);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<List<Policy>>(result, jsonSettings); 
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Posts the new policy and returns the server's reply deserialized as a Policy, or null
        /// when no token is set.
        /// </summary>
        public Task<Policy> CreatePolicy(Policy policy)
        {
            return Task<Policy>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {                    
                    string param = JsonConvert.SerializeObject(policy, jsonSettings);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.CreatePolicy], param);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<Policy>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Sets policyState from IsValid and embeds policyConfig in policy as a JSON string. The
        /// configuration is thus serialized twice and travels inside the body as an escaped string.
        /// The details are then sent to the path formatted with policyID. A null policyConfig
        /// leaves the existing policyConfigItems string untouched. The PolicyDetails object passed
        /// in is changed in place and stays changed after the call.
        /// </summary>
        public Task SavePolicy(PolicyDetails policy, PolicyConfigItem policyConfig, string policyID, bool IsValid)
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {                    
                    // Only the two literal strings Valid and Invalid are ever written here.
                    policy.policyState = IsValid == true ? "Valid" : "Invalid";
                    if (policyConfig != null) {
                        policy.policyConfigItems = JsonConvert.SerializeObject(policyConfig, jsonSettings);
                    }

                    // The formatted path is written into the SavePolicy info entry that every
                    // caller shares, and the helper on the next line reads it. These two steps
                    // must stay together and in this order; the other per-item operations follow
                    // the same rule.
                    selbeliaAPI.info[CMD.SavePolicy].URI = string.Format(selbeliaAPI.SavePolicyURI, policyID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.SavePolicy], JsonConvert.SerializeObject(policy, jsonSettings));
                    task.Wait();
                } catch (Exception ex) {
                    throw;
                }
            });
        }

        /// <summary>
        /// Produces the same policyConfigItems string that SavePolicy would embed, so a caller can
        /// inspect it beforehand. It returns null both for a null input and when serialization
        /// throws, so null does not tell those two cases apart.
        /// </summary>
        public string GetPolicyJsonBeforeSave(PolicyConfigItem policyConfig)
        {
            string policyConfigItems = null;
            var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };

            if (policyConfig == null) {
                return null;
            }

            try {
                policyConfigItems = JsonConvert.SerializeObject(policyConfig, jsonSettings);
            } catch {
                return null;
            } 
            
            return policyConfigItems;
        }

        /// <summary>
        /// Fills policyID into GetPolicyURI, fetches the full policy details and returns them.
        /// Their policyConfigItems stays a JSON string until GetPolicyConfigItem parses it.
        /// </summary>
        public Task<PolicyDetails> GetPolicyAsync(string policyID)
        {
            return Task<PolicyDetails>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.GetPolicy].URI = string.Format(selbeliaAPI.GetPolicyURI, policyID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetPolicy], null);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<PolicyDetails>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Reverses the embedding done by SavePolicy by parsing param.policyConfigItems. Any
        /// exception is swallowed and yields null, whether it comes from a null param, a null or
        /// malformed string, or a type mismatch.
        /// </summary>
        public PolicyConfigItem GetPolicyConfigItem(PolicyDetails param)
        {
            var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
            try {
                return JsonConvert.DeserializeObject<PolicyConfigItem>(param.policyConfigItems, jsonSettings);
            } catch (Exception ex) {
            }

            return null;
        }

        /// <summary>
        /// Puts policyID into the delete path and issues the request with no body; no serializer
        /// settings are needed because nothing is serialized.
        /// </summary>
        public Task DeletePolicy(string policyID)
        {
            return Task.Factory.StartNew(() => {
                try {
                    selbeliaAPI.info[CMD.DeletePolicy].URI = string.Format(selbeliaAPI.DeletePolicyURI, policyID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.DeletePolicy], null);
                    task.Wait();

                } catch (Exception ex) {
                    throw;
                }                
            });
        }

        /// <summary>
        /// Makes two requests: the group list, then the count of all devices. The count is copied
        /// into the first group whose groupType is RootAllDevices. For example, groups Root
        /// (RootAllDevices) and Lab with a count reply of 12 give Root.devicesCount 12 and leave
        /// Lab as received. The count request runs only when the list request returned text.
        /// </summary>
        public Task<List<Group>> GetGroups()
        {
            return Task<List<Group>>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {                    
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetGroups], null);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {
                        // The same task variable is reused for the count request, so result still
                        // holds the group list text parsed below.
                        task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.AllDevicesCount], null);
                        task.Wait();
                        var devices = JsonConvert.DeserializeObject<Devices>(task.Result, jsonSettings);

                        var groups = JsonConvert.DeserializeObject<List<Group>>(result, jsonSettings);
                        // The loop stops at the first root group. A list with no such group is
                        // returned unchanged.
                        if (groups.Count > 0) {
                            foreach (var group in groups) {
                                if (group.groupType == "RootAllDevices") {
                                    group.devicesCount = devices.count;
                                    break;
                                }
                            }
                        }

                        return groups;
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Posts the group and returns the server's reply parsed as a Group, or null when no token
        /// is set.
        /// </summary>
        public Task<Group> CreateGroup(Group param)
        {
            return Task<Group>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.CreateGroup], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();
                    var result = task.Result;

                    if (result != null) {
                        return JsonConvert.DeserializeObject<Group>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }

                return null;
            });
        }

        /// <summary>
        /// Deletes the group through a path formatted with groupID; there is no body and no result.
        /// </summary>
        public Task DeleteGroup(string groupID)
        {
            return Task.Factory.StartNew(() => {
                try {
                    selbeliaAPI.info[CMD.DeleteGroup].URI = string.Format(selbeliaAPI.DeleteGroupURI, groupID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.DeleteGroup], null);
                    task.Wait();

                } catch (Exception ex) {
                    throw;
                }

            });
        }

        /// <summary>
        /// Formats groupID into the update path and sends the whole Group as the body, with null
        /// members omitted by the serializer settings.
        /// </summary>
        public Task UpdateGroup(string groupID, Group param)
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.UpdateGroup].URI = string.Format(selbeliaAPI.UpdateGroupURI, groupID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.UpdateGroup], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();

                } catch (Exception ex) {
                    throw;
                }
            });
        }

        /// <summary>
        /// The group is named in the path and the devices in a JSON array body; the reply is not
        /// read.
        /// </summary>
        public Task AddDevicesToGroup(string groupID, List<string> deviceIDs)
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.AddDevicesToGroup].URI = string.Format(selbeliaAPI.AddDevicesToGroupURI, groupID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.AddDevicesToGroup], JsonConvert.SerializeObject(deviceIDs, jsonSettings));
                    task.Wait();

                } catch (Exception ex) {
                    throw;
                }
            });
        }

        /// <summary>
        /// Unlike AddDevicesToGroup, the body is a RemoveDevice object; the ExecuteDummyAPI branch
        /// reads its deviceIds list.
        /// </summary>
        public Task RemoveDevicesFromGroup(string groupID, RemoveDevice removeDevice)
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.RemoveDevicesFromGroup].URI = string.Format(selbeliaAPI.RemoveDevicesFromGroupURI, groupID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.RemoveDevicesFromGroup], JsonConvert.SerializeObject(removeDevice, jsonSettings));
                    task.Wait();

                } catch (Exception ex) {
                    throw;
                }
            });
        }

        /// <summary>
        /// Posts an assessment job and returns the reply parsed with the same AccessmentJob type
        /// used for the request.
        /// </summary>
        public Task<AccessmentJob> CreateAssessmentTask(AccessmentJob param)
        {
            return Task<AccessmentJob>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {                    
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.CreateAssessmentTask], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<AccessmentJob>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// jobID fills the placeholder of the selbeliaAPI.GetAssessmentTask template, and the reply
        /// is parsed as one job; null comes back when no token is set.
        /// </summary>
        public Task<AccessmentJob> GetAssessmentTask(string jobID)
        {
            return Task<AccessmentJob>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.GetAssessmentTask].URI = string.Format(selbeliaAPI.GetAssessmentTask, jobID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetAssessmentTask], null);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<AccessmentJob>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Sends the full job to the path formatted with jobID; nothing is returned.
        /// </summary>
        public Task UpdateAssessmentTask(string jobID, AccessmentJob param)
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.UpdateAssessmentTask].URI = string.Format(selbeliaAPI.UpdateAssessmentTask, jobID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.UpdateAssessmentTask], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();

                } catch (Exception ex) {
                    throw;
                }
            });
        }

        /// <summary>
        /// Same flow as CreateAssessmentTask, but with the combined assessment-and-remediation job
        /// type and command.
        /// </summary>
        public Task<AssessmentAndRemediationJob> CreateAssessmentAndRemediationTask(AssessmentAndRemediationJob param)
        {
            return Task<AssessmentAndRemediationJob>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {                    
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.CreateAssessmentAndRemediationTask], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<AssessmentAndRemediationJob>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Reads one combined job by the ID formatted into its path, or returns null when no token
        /// is set.
        /// </summary>
        public Task<AssessmentAndRemediationJob> GetAssessmentAndRemediationTask(string jobID)
        {
            return Task<AssessmentAndRemediationJob>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.GetAssessmentAndRemediationTask].URI = string.Format(selbeliaAPI.GetAssessmentAndRemediationTask, jobID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetAssessmentAndRemediationTask], null);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<AssessmentAndRemediationJob>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Sends the full combined job to the path formatted with jobID and ignores the reply.
        /// </summary>
        public Task UpdateAssessmentAndRemediationTask(string jobID, AssessmentAndRemediationJob param)
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.UpdateAssessmentAndRemediationTask].URI = string.Format(selbeliaAPI.UpdateAssessmentAndRemediationTask, jobID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.UpdateAssessmentAndRemediationTask], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();

                } catch (Exception ex) {
                    throw;
                }
            });
        }

        /// <summary>
        /// Passes the helper's result straight to DeserializeObject, without the null test the
        /// other readers make before parsing.
        /// </summary>
        public Task<List<Job>> GetJobs()
        {
            return Task<List<Job>>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {                                                                                                           
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetJobs], null);
                    task.Wait();
                    return JsonConvert.DeserializeObject<List<Job>>(task.Result, jsonSettings);   // Array of TaskMgmt.Job[]
                } catch (Exception ex) {
                    throw;
                }                
            });
        }

        /// <summary>
        /// Posts a discovery job and parses the reply as the created DiscoveryJob, again without a
        /// null test on the reply text.
        /// </summary>
        public Task<DiscoveryJob> DiscoverDevices(DiscoveryJob param)
        {
            return Task<DiscoveryJob>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.DiscoveryJobs], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();                    
                    return JsonConvert.DeserializeObject<DiscoveryJob>(task.Result, jsonSettings);
                } catch (Exception ex) {
                    throw;
                }
            });
        }

        /// <summary>
        /// Sends the job IDs as a JSON array and ignores the reply.
        /// </summary>
        public Task DeleteJobs(List<string> taskid)
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.DeleteJobs], JsonConvert.SerializeObject(taskid, jsonSettings));
                    task.Wait();

                } catch (Exception ex) {
                    throw;
                }
            });
        }

        /// <summary>
        /// Posts the report filter and returns the summary result, or null when no token is set.
        /// </summary>
        public Task<DeviceSummaryReportsResult> RetrieveSummaryReports(DeviceSummaryReport param)
        {
            return Task<DeviceSummaryReportsResult>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.RetrieveSummaryReports], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<DeviceSummaryReportsResult>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Posts the detailed report filter and returns the parsed result, or null when no token is
        /// set.
        /// </summary>
        public Task<DeviceDetailsReportsResult> RetrieveDetailedReports(DeviceDetailsReport param)
        {
            return Task<DeviceDetailsReportsResult>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.RetrieveDetailedReports], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<DeviceDetailsReportsResult>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Posts the filter and returns the assessed policy items as a list, or null when no token
        /// is set.
        /// </summary>
        public Task<List<PolicyItems>> PolicyItemsAssessedReports(PolicyItemsAssessedFilter param)
        {
            return Task<List<PolicyItems>>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {                                        
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.PolicyItemsAssessedReports], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<List<PolicyItems>>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// groupID is formatted into the path and the request has no body; the reply is parsed as a
        /// RecommendationsScore.
        /// </summary>
        public Task<RecommendationsScore> RecommendationsScore(string groupID)
        {
            return Task<RecommendationsScore>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.RecommendationsScore].URI = string.Format(selbeliaAPI.RecommendationsScore, groupID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.RecommendationsScore], null);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<RecommendationsScore>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        // ReSharper disable once IdentifierTypo
        // ReSharper disable once UnusedMethodReturnValue.Global
        public Task<List<Device>> DeviceAccessedSummaryReports(DeviceListFilter param)
        {
            // Posts the filter and parses the reply as a device list, the same Device type that
            // GetAllDeviceList returns.
            return Task<List<Device>>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.DeviceAccessedSummaryReports], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<List<Device>>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Chooses the endpoint from reportType. Executive builds a separate ExecutiveSummaryReport
        /// carrying only groupId, while every other type sends param unchanged. Both stream the
        /// binary reply into pdfpath through ExecuteSMAPIBinaryAsyncAndSave. The byte count that
        /// helper returns is discarded, so the caller cannot tell how many bytes were written.
        /// </summary>
        public Task ExportSummaryReportsAsPdf(string pdfpath, DeviceSummaryReport param)
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    if (param.reportType == ReportType.Executive) {
                        var exec = new ExecutiveSummaryReport();
                        exec.groupId = param.groupId;
                        var task = ExecuteSMAPIBinaryAsyncAndSave(selbeliaAPI.info[CMD.ExportExecutiveSummaryReportsAsPdf], JsonConvert.SerializeObject(exec, jsonSettings), pdfpath);
                        task.Wait();

                    } else {
                        var task = ExecuteSMAPIBinaryAsyncAndSave(selbeliaAPI.info[CMD.ExportSummaryReportsAsPdf], JsonConvert.SerializeObject(param, jsonSettings), pdfpath);
                        task.Wait();
                    }

                } catch (Exception ex) {
                    throw;
                }
            });
        }

        /// <summary>
        /// SetGlobalCredentials is listed in IsSensitiveCommand, so the helper logs neither this
        /// body nor the reply.
        /// </summary>
        public Task SetGlobalCredentials(Credential param)
        {
            return Task.Factory.StartNew(() => {                
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.SetGlobalCredentials], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();

                } catch (Exception ex) {
                    throw;
                }                
            });
        }

        /// <summary>
        /// Returns the global credentials parsed from the reply; the reply text is kept out of the
        /// log.
        /// </summary>
        public Task<Credential> GetGlobalCredentials()
        {
            return Task<Credential>.Factory.StartNew(() => {                
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetGlobalCredentials], null);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<Credential>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Multi-device form: sent under SetMultiDeviceCredentials with no ID in the path. The
        /// overload below instead puts a single device ID in the path.
        /// </summary>
        public Task SetDeviceCredentials(DeviceCredential param)
        {
            return Task.Factory.StartNew(() => {                
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.SetMultiDeviceCredentials], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();

                } catch (Exception ex) {
                    throw;
                }                
            });
        }

        /// <summary>
        /// Single-device form: deviceID is formatted into the path and the Credential is the body.
        /// Neither is logged.
        /// </summary>
        public Task SetDeviceCredentials(string deviceID, Credential param)
        {
            return Task.Factory.StartNew(() => {                
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.SetDeviceCredentials].URI = string.Format(selbeliaAPI.SetDeviceCredentials, deviceID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.SetDeviceCredentials], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();
                    
                } catch (Exception ex) {
                    throw;
                }                
            });            
        }

        /// <summary>
        /// Returns the credentials stored for one device, or null when no token is set; the reply
        /// is not logged.
        /// </summary>
        public Task<Credential> GetDeviceCredentials(string deviceID)
        {
            return Task<Credential>.Factory.StartNew(() => {                
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.GetDeviceCredentials].URI = string.Format(selbeliaAPI.GetDeviceCredentials, deviceID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetDeviceCredentials], null);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<Credential>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// The source device ID goes in the path and the target IDs in the body array; for example,
        /// copying from d1 to d2 and d3 sends ["d2","d3"].
        /// </summary>
        public Task CopyAndPasteDeviceCredentials(string from, List<string> to)
        {
            return Task.Factory.StartNew(() => {                
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.CopyAndPasteDeviceCredentials].URI = string.Format(selbeliaAPI.CopyAndPasteDeviceCredentials, from);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.CopyAndPasteDeviceCredentials], JsonConvert.SerializeObject(to, jsonSettings));
                    task.Wait();
                    
                } catch (Exception ex) {
                    throw;
                }                
            });
        }

        // ReSharper disable once InvalidXmlDocComment
        /// <summary> Retrieves the configured SMTP settings </summary>
        /// <returns> Retrieves the configured SMTP settings. The UI supports only one SMTP settings. Though, the system maintains 2 SMTP settings, only 1 SMTP is configurable by the UI. Other is kept for internal use. Thus, This interface returns only 1 configured SMTP settings. </returns>
        public Task<List<SmtpSettings>> GetSMTPSettings()
        {
            // Returns the list exactly as the server sends it; no entries are filtered out here.
            return Task<List<SmtpSettings>>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {                    
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetSMTPSettings], null);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<List<SmtpSettings>>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Updates the SMTP entry named by id; the body and reply are kept out of the log.
        /// </summary>
        public Task UpdateSMTPSettings(string id, SmtpSettings param)
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.UpdateSMTPSettings].URI = string.Format(selbeliaAPI.UpdateSMTPSettings, id);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.UpdateSMTPSettings], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();

                } catch (Exception ex) {
                    throw;
                }
            });
        }

        // ReSharper disable once IdentifierTypo
        public Task<SmtpSettingsVerificationResult> VerifySMTPConfiguredInSystem(string id)
        {
            // Asks the server to test the stored SMTP entry with the given id. This command is not
            // in IsSensitiveCommand, so its reply is logged.
            return Task<SmtpSettingsVerificationResult>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.VerifySMTPConfiguredInSystem].URI = string.Format(selbeliaAPI.VerifySMTPConfiguredInSystem, id);
                    
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.VerifySMTPConfiguredInSystem], null);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<SmtpSettingsVerificationResult>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Tests SMTP settings that have not been saved yet by sending them in the body. The
        /// command is listed as sensitive, so the body is not logged.
        /// </summary>
        public Task<SmtpSettingsVerificationResult> VerifySMTPBeforeConfiguration(SmtpSettings param)
        {
            return Task<SmtpSettingsVerificationResult>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {                    
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.VerifySMTPBeforeConfiguration], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<SmtpSettingsVerificationResult>(result, jsonSettings);
                    }

                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Sends the string list as a JSON array and ignores the reply.
        /// </summary>
        public Task EnableTLSEnforcement(List<string> param)
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.EnableTLSEnforcement], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();

                } catch (Exception ex) {
                    throw;
                }                
            });
        }

        /// <summary>
        /// Mirror of EnableTLSEnforcement with the disable command; the reply is ignored.
        /// </summary>
        public Task DisableTLSEnforcement(List<string> param)
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.DisableTLSEnforcement], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();

                } catch (Exception ex) {
                    throw;
                }                
            });
        }

        /// <summary>
        /// policyID goes in the path and the new lock status in the body; the reply is ignored.
        /// </summary>
        public Task ChangePolicyLockStatus(string policyID, PolicyLockStatus param)
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.ChangePolicyLockStatus].URI = string.Format(selbeliaAPI.ChangePolicyLockStatus, policyID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.ChangePolicyLockStatus], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();
                
                } catch (Exception ex) {
                    throw;
                }
            });
        }

        /// <summary>
        /// Reads the lock status of one policy, or returns null when no token is set.
        /// </summary>
        public Task<PolicyLockStatus> GetPolicyLockStatus(string policyID)
        {
            return Task<PolicyLockStatus>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.GetPolicyLockStatus].URI = string.Format(selbeliaAPI.GetPolicyLockStatus, policyID);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetPolicyLockStatus], null);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<PolicyLockStatus>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Returns every application setting as a list, or null when no token is set.
        /// </summary>
        public Task<List<AppSettings>> GetAppSettings()
        {
            return Task<List<AppSettings>>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {                    
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetAppSettings], null);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<List<AppSettings>>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// The path ID comes from param.id, so param must be non-null and carry the id of the
        /// setting to change.
        /// </summary>
        public Task UpdateAppSettings(AppSettings param)
        {
            return Task.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    selbeliaAPI.info[CMD.UpdateAppSettings].URI = string.Format(selbeliaAPI.UpdateAppSetting, param.id);

                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.UpdateAppSettings], JsonConvert.SerializeObject(param, jsonSettings));
                    task.Wait();
                
                } catch (Exception ex) {
                    throw;
                }
            });
        }

        /// <summary>
        /// Returns the license details parsed from the reply, or null when no token is set.
        /// </summary>
        public Task<LicenseDetails> GetLicensesDetails()
        {
            return Task<LicenseDetails>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetLicensesDetails], null);
                    task.Wait();
                    var result = task.Result;
                    if (result != null) {                        
                        return JsonConvert.DeserializeObject<LicenseDetails>(result, jsonSettings);
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary>
        /// Reads display strings from Resource/SELBELIA_Resource_en.json next to the executing
        /// assembly and makes no request. A missing file yields null, while an unreadable or
        /// malformed file faults the task.
        /// </summary>
        public Task<Dictionary<string, string>> GetLocalDisplayStrings()
        {
            return Task<Dictionary<string, string>>.Factory.StartNew(() => {
                // ReSharper disable once AssignNullToNotNullAttribute
                var strUILanguageFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Resource", "SELBELIA_Resource_en.json");
                        
                Dictionary<string, string> displays;
                if (File.Exists(strUILanguageFilePath)) {
                    using (StreamReader sr = new StreamReader(strUILanguageFilePath)) {
                        displays = JsonConvert.DeserializeObject<Dictionary<string, string>>(sr.ReadToEnd());
                    }
                } else {
                    return null;
                }

                return displays;             
            });
        }

        // ReSharper disable once IdentifierTypo
        public Task<Dictionary<string, string>> GetDisplayStrings()
        {
            // Uses the server's product version as the cache key for display strings. They are
            // fetched again only when the version changed or nothing is cached yet. The version
            // reply and both dictionaries are parsed with default settings, not jsonSettings.
            return Task<Dictionary<string, string>>.Factory.StartNew(() => {
                var jsonSettings = new JsonSerializerSettings { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };
                try {
                    bool useCached = false;
                    // Product info is requested first. Its version decides whether the cached
                    // strings can be used.
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetProductInfo], null);
                    task.Wait();                  
                    var result = task.Result;
                    if (result != null) {
                        var obj = JsonConvert.DeserializeObject<ProductInfo>(result);
                        // Example: if the saved version equals the reply's version and cached
                        // strings exist, no second request is made. If the version differs, the
                        // new version is saved before the strings are fetched.
                        if (obj.version == appmanager.SELBELIA_Version && appmanager.SELBELIA_DisplayString != null) {
                            useCached = true;
                        } else {
                            useCached = false;
                            appmanager.SELBELIA_Version = obj.version;
                            appmanager.SaveConfig();
                        }
                    }                    

                    // When product info came back null, useCached stays false and the strings
                    // request runs anyway. Without a token that request also returns null, so the
                    // method returns null.
                    if (useCached == false) {
                        task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetDisplayStrings], null);
                        task.Wait();
                        var result1 = task.Result;
                        if (result1 != null) {
                            // The raw JSON is cached, so the next call with an unchanged version
                            // parses it without a request.
                            appmanager.SELBELIA_DisplayString = result1;
                            appmanager.SaveConfig();
                            return JsonConvert.DeserializeObject<Dictionary<string, string>>(result1);
                        }
                    } else  {                        
                        if (appmanager.SELBELIA_DisplayString != null) {
                            return JsonConvert.DeserializeObject<Dictionary<string, string>>(appmanager.SELBELIA_DisplayString);
                        }
                    }
                } catch (Exception ex) {
                    throw;
                }
                return null;
            });
        }

        /// <summary> 현재 설치 및 회원 가입된 상태임을 확인함 </summary>
        /// <returns> true: 설치/sing-on        false: sign-on 필요함 </returns>
        public Task<bool> isAuthenticated(string SMURL)
        {
            // URL is replaced synchronously, before the task starts and regardless of
            // IsInitialized. Every later request from any method therefore goes to this address.
            URL = SMURL;
            return Task<bool>.Factory.StartNew(() => {
                // ReSharper disable once RedundantAssignment
                bool connected = false;

                // No saved token means not signed in, and the server is not contacted.
                if (appmanager.SELBELIA_Token == null) {
                    return false;
                }

                try {
                    // Any reply body, even an empty one, counts as connected. A null reply means
                    // access_token was never restored, for example because Initialize has not run.
                    // Any exception, such as a timeout or an error status, also counts as not
                    // connected.
                    var task = ExecuteSMAPIAsync(selbeliaAPI.info[CMD.GetProductInfo], null);
                    task.Wait();
                    if (task.Result != null) {
                        connected = true;
                    } else {
                        connected = false;
                    }

                } catch (Exception ex) {
                    connected = false;
                }

                return connected;
            });
        }
        #endregion

        #region SELBELIAManager_Internals      
        
        /// <summary>
        /// Lists the commands whose request bodies and replies ExecuteSMAPIAsync keeps out of its
        /// log; only the path is written for them. ExecuteSMAPIBinaryAsyncAndSave does not consult
        /// this list.
        /// </summary>
        private static bool IsSensitiveCommand(CMD cmd)
        {
            return cmd == CMD.SignIn || cmd == CMD.SignOut
                || cmd == CMD.SetGlobalCredentials || cmd == CMD.GetGlobalCredentials
                || cmd == CMD.SetMultiDeviceCredentials || cmd == CMD.SetDeviceCredentials || cmd == CMD.GetDeviceCredentials
                || cmd == CMD.GetSMTPSettings || cmd == CMD.UpdateSMTPSettings || cmd == CMD.VerifySMTPBeforeConfiguration;
        }

        /// <summary>
        /// Synchronous form of ExecuteSMAPIAsync with the same token gate, headers and exception
        /// wrapping. It writes no log lines and closes the request stream before asking for the
        /// response.
        /// </summary>
        private string ExecuteSMAPI(APIInfo API, string dataparam)
        {            
            HttpWebResponse response = null;
            Stream dataStream = null;
            var Result = string.Empty;

            try {
                // ReSharper disable once InvertIf
                if (access_token == null && API.enumCMD != CMD.SignIn) {
                    // Without a token, every command except SignIn returns null before any request
                    // is built.
                    return null;
                }

                var httprequest = (HttpWebRequest)WebRequest.Create(URL + selbeliaAPI.Port + API.URI);
                httprequest.Method = API.httpMethod;                
                // ContentLength starts at 0 so a request with no body still declares an empty one;
                // it is replaced when dataparam is set.
                httprequest.ContentLength = 0;
                // The timeout is 5000 milliseconds.
                httprequest.Timeout = 5000;
                // A null proxy sends the request directly, bypassing any system proxy setting.
                httprequest.Proxy = null;


                if (API.enumCMD != CMD.SignIn) {                                        
                    // The token is sent in an explicit header, prefixed by Bearer and a space.
                    httprequest.PreAuthenticate = true;
                    httprequest.Headers.Add("Authorization", "Bearer " + access_token.access_token );                    
                }

                // ReSharper disable once InvertIf
                if (dataparam != null) {
                    var postBytes = Encoding.UTF8.GetBytes(dataparam);
                    httprequest.Accept = "application/json";
                    if (API.enumCMD == CMD.SignIn) {
                        httprequest.ContentType = "application/x-www-form-urlencoded";
                    } else {
                        httprequest.ContentType = "application/json";
                    }
                    httprequest.ContentLength = postBytes.Length;
                    // The body is written as UTF-8 bytes whose count was set as ContentLength just
                    // above; the two must match.
                    dataStream = httprequest.GetRequestStream();
                    dataStream.Write(postBytes, 0, postBytes.Length);
                    dataStream.Close();
                }

                
                response = (HttpWebResponse)httprequest.GetResponse();
                // Reached only for a successful response, because HttpWebRequest throws a
                // WebException for error statuses.
                errorCode = (int)response.StatusCode;
                var stream = response.GetResponseStream();

                // ReSharper disable once AssignNullToNotNullAttribute
                // ReSharper disable once PossibleNullReferenceException
                using (var reader = new StreamReader(stream, Encoding.UTF8)) {
                    Result = reader.ReadToEnd();
                }

            } catch (Exception ex) {

                // ReSharper disable once UseStringInterpolation
                var sb = new StringBuilder();
                // Both branches wrap the failure in a SELBELIAException carrying the command and
                // the request body. When the caught exception has an inner one, that inner
                // exception becomes the cause.
                sb.AppendFormat("Error in getting SELBELIA information : {0}", API.enumCMD.ToString());

                // ReSharper disable once SuspiciousTypeConversion.Global
                if (ex.InnerException != null)
                    throw new SELBELIAException(sb.ToString(), ex.InnerException, API.enumCMD, dataparam);
                throw new SELBELIAException(sb.ToString(), ex, API.enumCMD, dataparam);

            } finally {                
                // The response and the request stream are closed on success and failure alike.
                if (response != null)
                    response.Close();
                // ReSharper disable once PossibleNullReferenceException
                if (dataStream != null) {
                    dataStream.Close();
                }
            }            
            return Result;            
        }

        /// <summary>
        /// Runs one HTTP exchange on a thread-pool task and returns the reply body as text. Without
        /// a token, and for any command but SignIn, it returns null and sends nothing. Bodies are
        /// logged unless IsSensitiveCommand names the command. Every failure is rethrown as a
        /// SELBELIAException carrying the command and the body.
        /// </summary>
        private Task<string> ExecuteSMAPIAsync(APIInfo API, string dataparam)
        {
            return Task<string>.Factory.StartNew(() => {
                // ReSharper disable once InvertIf
                if (access_token == null && API.enumCMD != CMD.SignIn) {
                    Asset.Log.Logger.W("[ExecuteSMAPIAsync] {0}:{1} - access_token is null", API.httpMethod, API.URI);                    
                    return null;
                }

                string Result = null;
                // ReSharper disable once NotAccessedVariable
                HttpWebResponse response = null;
                Stream dataStream = null;

                try {
                    // API.URI is read here, after the public method has written any per-item path
                    // into the shared entry.
                    var httprequest = (HttpWebRequest)WebRequest.Create(URL + selbeliaAPI.Port + API.URI);

                    Asset.Log.Logger.I("[ExecuteSMAPIAsync] {0}:{1}", API.httpMethod, API.URI);

                    httprequest.Method = API.httpMethod;
                    httprequest.ContentLength = 0;
                    httprequest.Timeout = 5000;
                    httprequest.Proxy = null;
                    
                    if (API.enumCMD != CMD.SignIn) {                        
                        httprequest.PreAuthenticate = true;
                        httprequest.Headers.Add("Authorization", "Bearer " + access_token.access_token);                                               
                    }

                    if (dataparam != null) {        
                        var postBytes = Encoding.UTF8.GetBytes(dataparam);
                        // For sensitive commands only the path is logged, never the body.
                        if (!IsSensitiveCommand(API.enumCMD)) {                            
                            Asset.Log.Logger.I("[ExecuteSMAPIAsync] {0} - dataparam = {1}", API.URI, dataparam);
                        }

                        httprequest.Accept = "application/json";
                        // SignIn alone sends a form body; every other command sends JSON. Accept
                        // is set only when a body is present.
                        if (API.enumCMD == CMD.SignIn) {
                            httprequest.ContentType = "application/x-www-form-urlencoded";
                        } else {
                            httprequest.ContentType = "application/json";
                        }
                        httprequest.ContentLength = postBytes.Length;

                        // The asynchronous stream and response calls are waited on inside this
                        // task, so a thread-pool thread is held for the whole exchange. Any
                        // failure reaches the catch as an AggregateException.
                        var requeststreamtask = httprequest.GetRequestStreamAsync();
                        requeststreamtask.Wait();
                        dataStream = requeststreamtask.Result;                        
                        dataStream.Write(postBytes, 0, postBytes.Length);                        
                    }
                    
                    var httpresponsetask = httprequest.GetResponseAsync();
                    httpresponsetask.Wait();                    
                    response = (HttpWebResponse)httpresponsetask.Result;
                    // Shared with every other call, so concurrent requests overwrite each other's
                    // status here.
                    errorCode = (int)response.StatusCode;

                    
                    // ReSharper disable once AssignNullToNotNullAttribute
                    var stream = response.GetResponseStream();
                    // ReSharper disable once PossibleNullReferenceException
                    using (var reader = new StreamReader(stream, Encoding.UTF8)) {
                        // The whole reply is read into memory before anything is logged.
                        Result = reader.ReadToEnd();                        
                        if (!IsSensitiveCommand(API.enumCMD)) {
                            Asset.Log.Logger.I("[ExecuteSMAPIAsync] {0} - successed - responseData = {1}", API.URI, Result);
                        } else {
                            Asset.Log.Logger.I("[ExecuteSMAPIAsync] {0} - successed", API.URI);
                        }
                    }

                } catch (Exception ex) {
                    // ReSharper disable once UseStringInterpolation
                    var sb = new StringBuilder();
                    // Wait wraps failures in an AggregateException, so the inner-exception branch
                    // below usually passes the underlying WebException or I/O error as the cause.
                    // The full exception is logged before it is wrapped.
                    sb.AppendFormat("Error in getting SELBELIA information : {0}", API.enumCMD.ToString());
                    Asset.Log.Logger.E("[ExecuteSMAPIAsync] " + API.URI + " exception occured. - ", ex);

                    // ReSharper disable once SuspiciousTypeConversion.Global
                    if (ex.InnerException != null) {
                        throw new SELBELIAException(sb.ToString(), ex.InnerException, API.enumCMD, dataparam);
                    } else {
                        throw new SELBELIAException(sb.ToString(), ex, API.enumCMD, dataparam);
                    }

                } finally {
                    // ReSharper disable once PossibleNullReferenceException
                    if (response != null)
                        response.Close();
                    // ReSharper disable once PossibleNullReferenceException
                    if (dataStream != null) {
                        dataStream.Close();
                    }
                }

                return Result;
            });
        }

        // ReSharper disable once IdentifierTypo
        private Task<int> ExecuteSMAPIBinaryAsyncAndSave(APIInfo API, string dataparam, string pdfpath)
        {
            // Streams a binary reply into pdfpath and returns the number of bytes written. Without
            // a token it returns 0 and creates no file. Request setup matches ExecuteSMAPIAsync.
            return Task<int>.Factory.StartNew(() => {
                // ReSharper disable once InvertIf
                if (access_token == null && API.enumCMD != CMD.SignIn) {
                    Asset.Log.Logger.W("[ExecuteSMAPIBinaryAsyncAndSave] {0}:{1} - access_token is null", API.httpMethod, API.URI);                    
                    return 0;
                }

                // ReSharper disable once NotAccessedVariable
                byte[] buffer = null;
                // ReSharper disable once NotAccessedVariable
                HttpWebResponse response = null;
                Stream dataStream = null;

                int count = 0;
                int result = 0;
                FileStream fs = null;

                try {
                    var httprequest = (HttpWebRequest)WebRequest.Create(URL + selbeliaAPI.Port + API.URI);

                    // ReSharper disable once RedundantStringFormatCall
                    Asset.Log.Logger.I("[ExecuteSMAPIBinaryAsyncAndSave] {0}:{1}", API.httpMethod, API.URI);

                    httprequest.Method = API.httpMethod;
                    httprequest.ContentLength = 0;
                    httprequest.Timeout = 5000;
                    httprequest.Proxy = null;

                    if (API.enumCMD != CMD.SignIn) {
                        httprequest.PreAuthenticate = true;
                        httprequest.Headers.Add("Authorization", "Bearer " + access_token.access_token);
                    }

                    if (dataparam != null) {
                        var postBytes = Encoding.UTF8.GetBytes(dataparam);
                        // This helper logs the request body without checking IsSensitiveCommand.
                        Asset.Log.Logger.I("[ExecuteSMAPIBinaryAsyncAndSave] {0} - dataparam = {1}", API.URI, dataparam);

                        httprequest.Accept = "application/json";
                        if (API.enumCMD == CMD.SignIn) {
                            httprequest.ContentType = "application/x-www-form-urlencoded";
                        } else {
                            httprequest.ContentType = "application/json";
                        }
                        httprequest.ContentLength = postBytes.Length;

                        var requeststreamtask = httprequest.GetRequestStreamAsync();
                        requeststreamtask.Wait();
                        dataStream = requeststreamtask.Result;
                        dataStream.Write(postBytes, 0, postBytes.Length);
                    }

                    var httpresponsetask = httprequest.GetResponseAsync();
                    httpresponsetask.Wait();
                    response = (HttpWebResponse)httpresponsetask.Result;
                    errorCode = (int)response.StatusCode;


                    // ReSharper disable once AssignNullToNotNullAttribute
                    var stream = response.GetResponseStream();

                    // A BinaryReader over the response stream reuses one 1024-byte buffer for
                    // every read.
                    var reader = new BinaryReader(stream);
                    buffer = new byte[1024];

                    // A missing parent folder is created with a rule giving the Users group full
                    // control. A bare file name has no directory part, so nothing is created and
                    // the file goes to the current directory.
                    var pdfDirectory = Path.GetDirectoryName(pdfpath);
                    if (!string.IsNullOrEmpty(pdfDirectory) && !Directory.Exists(pdfDirectory)) {
                        var dirSecurity = new DirectorySecurity();
                        dirSecurity.AddAccessRule(new FileSystemAccessRule("Users", FileSystemRights.FullControl, AccessControlType.Allow));
                        Directory.CreateDirectory(pdfDirectory, dirSecurity);
                    }
                    // FileMode.Create replaces any existing file at that path.
                    fs = new FileStream(pdfpath, FileMode.Create);

                    // Example: a 2500-byte reply reads 1024, 1024, 452 and then 0 bytes. Each
                    // count is written and added, so result ends at 2500; the last zero-length
                    // write changes nothing.
                    do {
                        // ReSharper disable once PossibleNullReferenceException
                        count = reader.Read(buffer, 0, buffer.Length);
                        // ReSharper disable once PossibleNullReferenceException
                        fs.Write(buffer, 0, count);
                        result += count;
                    } while (count != 0);


                    // Closing here flushes the file before the success line is logged. The finally
                    // block closes it again, which FileStream tolerates.
                    fs.Close();
                    Asset.Log.Logger.I("[ExecuteSMAPIBinaryAsyncAndSave] {0} - successed - resultpdf Path = {1}", API.URI, pdfpath);

                } catch (Exception ex) {

                    // ReSharper disable once UseStringInterpolation
                    var sb = new StringBuilder();
                    sb.AppendFormat("Error in getting SELBELIA information : {0}", API.enumCMD.ToString());
                    Asset.Log.Logger.E("[ExecuteSMAPIBinaryAsyncAndSave] " + API.URI + " exception occured. - ", ex);
                    // ReSharper disable once SuspiciousTypeConversion.Global
                    if (ex.InnerException != null) {
                        throw new SELBELIAException(sb.ToString(), ex.InnerException, API.enumCMD, dataparam);
                    } else {
                        throw new SELBELIAException(sb.ToString(), ex, API.enumCMD, dataparam);
                    }

                } finally {
                    // ReSharper disable once PossibleNullReferenceException
                    if (response != null)
                        response.Close();
                    // ReSharper disable once PossibleNullReferenceException
                    if (dataStream != null) {
                        dataStream.Close();
                    }
                    // The file handle is released on every path, including after an exception in
                    // the copy loop.
                    if (fs != null) {
                        fs.Close();
                    }
                }

                return result;
            });
        }

        /// <summary>
        /// Answers a command from the JSON files in workingdummypath instead of the network.
        /// Reading commands return a file's text. Changing commands rewrite Groups.json,
        /// Devices.json, Policies.json or a Policy_&lt;id&gt;.json file and return the new item's
        /// JSON, the rewritten list, or null. Commands not in the switch return null.
        /// workingdummypath must already be set by InitialzeDummy, since Path.Combine throws on a
        /// null path.
        /// </summary>
        private string ExecuteDummyAPI(APIInfo API, string dataparam)
        {
            // For Demo
            string jsonString = null;
            var path = workingdummypath;
            var jsonSettings = new JsonSerializerSettings() { ContractResolver = new ForceJSONSerializePrivatesResolver(), NullValueHandling = NullValueHandling.Ignore };

            // Per-item IDs are read back from the URI that the public method formatted into the
            // shared info entry, since the branches receive only the body.
            switch (API.enumCMD) {                
                case CMD.GetGroups:
                    path = Path.Combine(workingdummypath, @"Groups.json");
                    jsonString = File.ReadAllText(path);
                    break;

                // The group ID is the second-to-last segment of the formatted path. For
                // x/42/devices, GetDirectoryName gives x/42 and GetFileName then gives 42.
                case CMD.AddDevicesToGroup:
                {
                    // ReSharper disable once AssignNullToNotNullAttribute
                    var groupID = Path.GetFileName(Path.GetDirectoryName(selbeliaAPI.info[CMD.AddDevicesToGroup].URI));
                    var deviceIDs = JsonConvert.DeserializeObject<List<string>>(dataparam, jsonSettings);

                    var curgroup = new IXVEVO.Selbelia.Web.GroupMgmt.Group();
                    // ReSharper disable once NotAccessedVariable
                    // ReSharper disable once InconsistentNaming
                    int curgroupdevicesCounts = 0;

                    // ReSharper disable once AssignNullToNotNullAttribute
                    path = Path.Combine(workingdummypath, @"Groups.json");
                    var groups = JsonConvert.DeserializeObject<List<IXVEVO.Selbelia.Web.GroupMgmt.Group>>(File.ReadAllText(path), jsonSettings);

                    // ReSharper disable once AssignNullToNotNullAttribute
                    path = Path.Combine(workingdummypath, @"Devices.json");
                    var devices = JsonConvert.DeserializeObject<List<Device>>(File.ReadAllText(path), jsonSettings);
                    // The break lets each device match at most once. With devices a, b and c and a
                    // request of [b, c, z], two devices match and the count below rises by 2.
                    foreach (var device in devices) {
                        foreach (var did in deviceIDs) {
                            if (did == device.id) {
                                device.groups.Add(curgroup);
                                curgroupdevicesCounts++;
                                break;
                            }
                        }
                    }

                    // Devices.json is rewritten before the group count is updated, so the two
                    // files are saved in separate writes.
                    jsonString = JsonConvert.SerializeObject(devices, jsonSettings);
                    File.WriteAllText(path, jsonString);

                    // ReSharper disable once PossibleMultipleEnumeration
                    foreach (var group in groups) {
                        // The loop does not stop at the first match, so every group with that id
                        // receives the increment.
                        if (group.id == groupID) {
                            group.devicesCount += curgroupdevicesCounts;
                            curgroup = group;
                        }
                    }

                    path = Path.Combine(workingdummypath, @"Groups.json");
                    jsonString = JsonConvert.SerializeObject(groups, jsonSettings);
                    File.WriteAllText(path, jsonString);
                    // jsonString is cleared so this command returns null, as a request with no
                    // reply body would.
                    jsonString = null;
                    break;
                }
                   
                // Uses the same second-to-last-segment ID extraction as AddDevicesToGroup, and
                // takes its device list from the RemoveDevice body.
                case CMD.RemoveDevicesFromGroup:
                {
                    // ReSharper disable once AssignNullToNotNullAttribute
                    var groupID = Path.GetFileName(Path.GetDirectoryName(selbeliaAPI.info[CMD.RemoveDevicesFromGroup].URI));
                    var removeDevice = JsonConvert.DeserializeObject<RemoveDevice>(dataparam, jsonSettings);

                    var curgroup = new IXVEVO.Selbelia.Web.GroupMgmt.Group();
                    // ReSharper disable once NotAccessedVariable
                    // ReSharper disable once InconsistentNaming
                    int curgroupdevicesCounts = 0;

                    // ReSharper disable once AssignNullToNotNullAttribute
                    path = Path.Combine(workingdummypath, @"Groups.json");
                    var groups = JsonConvert.DeserializeObject<List<IXVEVO.Selbelia.Web.GroupMgmt.Group>>(File.ReadAllText(path), jsonSettings);

                    // ReSharper disable once AssignNullToNotNullAttribute
                    path = Path.Combine(workingdummypath, @"Devices.json");
                    var devices = JsonConvert.DeserializeObject<List<Device>>(File.ReadAllText(path), jsonSettings);
                    foreach (var device in devices) {
                        foreach (var did in removeDevice.deviceIds) {
                            if (did == device.id) {
                                // Each matched device counts once. For example, a group count of 5
                                // with two matches is saved below as 3.
                                device.groups.Remove(curgroup);
                                curgroupdevicesCounts++;
                                break;
                            }
                        }
                    }

                    jsonString = JsonConvert.SerializeObject(devices, jsonSettings);
                    File.WriteAllText(path, jsonString);

                    // ReSharper disable once PossibleMultipleEnumeration
                    foreach (var group in groups) {
                        // The count is decreased by the number of matched devices, and both files
                        // are written back with null returned.
                        if (group.id == groupID) {
                            group.devicesCount -= curgroupdevicesCounts;
                            curgroup = group;
                        }
                    }

                    path = Path.Combine(workingdummypath, @"Groups.json");
                    jsonString = JsonConvert.SerializeObject(groups, jsonSettings);
                    File.WriteAllText(path, jsonString);
                    jsonString = null;
                    break;
                }

                case CMD.CreateGroup:
                {
                    // A new GUID in D format (32 hex digits in 8-4-4-4-12 groups, joined by
                    // hyphens) becomes the id, and the type is set to Custom whatever the request
                    // said.
                    var param = JsonConvert.DeserializeObject<Group>(dataparam, jsonSettings);
                    param.id = Guid.NewGuid().ToString("D");
                    param.groupType = "Custom";

                    // ReSharper disable once AssignNullToNotNullAttribute
                    path = Path.Combine(workingdummypath, @"Groups.json");
                    var groups = JsonConvert.DeserializeObject<List<Group>>(File.ReadAllText(path), jsonSettings);
                    // ReSharper disable once PossibleMultipleEnumeration
                    groups.Add(param);
                    jsonString = JsonConvert.SerializeObject(groups, jsonSettings);
                    // After the list is saved, the new group alone is serialized, and that is the
                    // reply CreateGroup parses as its result.
                    File.WriteAllText(path, jsonString);

                    // Create a new Group
                    jsonString = JsonConvert.SerializeObject(param, jsonSettings);
                    break;
                }          
                   
                case CMD.UpdateGroup:
                {
                    // The request group is appended to the stored list as received, the file is
                    // rewritten, and null is returned.
                    var param = JsonConvert.DeserializeObject<Group>(dataparam, jsonSettings);

                    // ReSharper disable once AssignNullToNotNullAttribute
                    path = Path.Combine(workingdummypath, @"Groups.json");
                    var groups = JsonConvert.DeserializeObject<List<Group>>(File.ReadAllText(path), jsonSettings);
                    // ReSharper disable once PossibleMultipleEnumeration
                    groups.Add(param);
                    jsonString = JsonConvert.SerializeObject(groups, jsonSettings);
                    File.WriteAllText(path, jsonString);
                    jsonString = null;
                    break;
                }

                // Returns the stored Signin.json text unchanged, whatever credentials were sent.
                case CMD.SignIn:
                    path = Path.Combine(workingdummypath, @"Signin.json");
                    jsonString = File.ReadAllText(path);
                    break;                    

                case CMD.GetAllDeviceList:
                    path = Path.Combine(workingdummypath, @"Devices.json");
                    jsonString = File.ReadAllText(path);
                    break;

                case CMD.GetJobs:
                    path = Path.Combine(workingdummypath, @"Jobs.json");
                    jsonString = File.ReadAllText(path);
                    break;

                case CMD.GetAllPolicies:
                    path = Path.Combine(workingdummypath, @"Policies.json");
                    jsonString = File.ReadAllText(path);
                    break;

                case CMD.GetPolicy:
                {
                    // The file name is built from dataparam; for example, abc gives
                    // Policy_abc.json.
                    var fnamePolicy = "Policy_" + dataparam + ".json";
                    path = Path.Combine(workingdummypath, fnamePolicy);
                    jsonString = File.ReadAllText(path);
                    break;
                }

                // Here the ID is the last segment of the formatted delete path.
                case CMD.DeletePolicy:
                {
                    // ReSharper disable once InconsistentNaming
                    var policyID = Path.GetFileName(selbeliaAPI.info[CMD.DeletePolicy].URI);

                    var fnamePolicy = "Policy_" + policyID + ".json";
                    // ReSharper disable once AssignNullToNotNullAttribute
                    path = Path.Combine(workingdummypath, fnamePolicy);
                    // File.Delete does not throw when the file is already gone, so the list update
                    // below still runs.
                    File.Delete(path);

                    // ReSharper disable once AssignNullToNotNullAttribute
                    path = Path.Combine(workingdummypath, @"Policies.json");
                    var policies = JsonConvert.DeserializeObject<List<Policy>>(File.ReadAllText(path), jsonSettings);
                    // ReSharper disable once PossibleNullReferenceException
                    // ReSharper disable once PossibleMultipleEnumeration
                    foreach (var policy in policies) {
                        if (policy.id == policyID) {
                            policies.Remove(policy);
                            break;
                        }
                    }

                    // The rewritten summary list is also the value returned for this command.
                    jsonString = JsonConvert.SerializeObject(policies, jsonSettings);
                    File.WriteAllText(path, jsonString);

                    break;
                }
                    

                case CMD.CreatePolicy:
                {
                    // PolicyDetails.json is the template for every new policy. Only id, name and
                    // lastUpdated are replaced from the request and the clock.
                    var nPolicy = File.ReadAllText(Path.Combine(workingdummypath, @"PolicyDetails.json"));
                    var policydetails = new PolicyDetails();
                    var policy = new Policy();

                    policydetails = JsonConvert.DeserializeObject<PolicyDetails>(nPolicy, jsonSettings);
                    policy = JsonConvert.DeserializeObject<Policy>(dataparam, jsonSettings);

                    // Each new policy gets a fresh GUID in D format, so repeated creations with
                    // the same name produce separate files.
                    policydetails.id = Guid.NewGuid().ToString("D");
                    policydetails.name = policy.name;

                    var curTime = DateTime.Now;
                    // Local time with no offset or fractional seconds, written as year-month-day,
                    // a literal T, then hours, minutes and seconds.
                    policydetails.lastUpdated = curTime.ToString("yyyy-MM-ddTHH:mm:ss");

                    var fnamePolicy = "Policy_" + policydetails.id + ".json";
                    path = Path.Combine(workingdummypath, fnamePolicy);
                    jsonString = JsonConvert.SerializeObject(policydetails, jsonSettings);
                    File.WriteAllText(path, jsonString);

                    // The summary list receives a Policy copied field by field from the details,
                    // with latestVersion mapped to version.
                    path = Path.Combine(workingdummypath, @"Policies.json");
                    var policies = JsonConvert.DeserializeObject<List<Policy>>(File.ReadAllText(path), jsonSettings);
                    var newpolicy = new Policy();
                    newpolicy.id = policydetails.id;
                    newpolicy.name = policydetails.name;
                    newpolicy.lastUpdated = policydetails.lastUpdated;
                    newpolicy.lastUsed = policydetails.lastUsed;
                    newpolicy.version = policydetails.latestVersion;
                    newpolicy.lockedBy = policydetails.lockedBy;
                    newpolicy.lockedDateTime = policydetails.lockedDateTime;
                    newpolicy.policyState = policydetails.policyState;
                    newpolicy.policyType = policydetails.policyType;
                    // ReSharper disable once PossibleMultipleEnumeration
                    policies.Add(newpolicy);
                    // The list is written through newjsonString so that jsonString still holds the
                    // details JSON, which is what this command returns.
                    var newjsonString = JsonConvert.SerializeObject(policies, jsonSettings);
                    File.WriteAllText(path, newjsonString);
                    break;
                }
            }
            // Null for commands with no branch and for the group-changing branches that clear
            // jsonString.
            return jsonString;
        }

        
        #endregion
    }
}

// A stand-in of the printer-fleet security management server, for trying and testing the library
// here. It serves the routes of HPSMAPI on System.Net.HttpListener, keeps its state in memory and
// computes every answer from what it was sent and what it holds. It commands no printer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using IXVEVO.SCCM.DalvoTec;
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
using Newtonsoft.Json.Linq;
using Device = IXVEVO.Selbelia.Web.DeviceMgmt.Device;
using ReportRow = IXVEVO.Selbelia.Web.ReportsMgmt.Device;

namespace StandIn
{
    /// <summary>
    /// Stand-in of the management server: one instance listens on one address and port.
    /// </summary>
    public class ManagementServerStandIn
    {
        public string UserName;
        public string Password;
        public string Version;
        public int TotalLicenses;
        public string DisplayStringsFile;

        public readonly HashSet<string> tokens = new HashSet<string>();
        public readonly List<Device> devices = new List<Device>();
        public readonly List<Group> groups = new List<Group>();
        public readonly Dictionary<string, List<string>> members = new Dictionary<string, List<string>>();
        public readonly List<PolicyDetails> policies = new List<PolicyDetails>();
        public readonly Dictionary<string, PolicyLockStatus> locks = new Dictionary<string, PolicyLockStatus>();
        public readonly List<Job> jobs = new List<Job>();
        public readonly Dictionary<string, JObject> tasks = new Dictionary<string, JObject>();
        public readonly Dictionary<string, PolicyAssessed> results = new Dictionary<string, PolicyAssessed>();
        public readonly Dictionary<string, Credential> deviceCredentials = new Dictionary<string, Credential>();
        public Credential globalCredential;
        public readonly List<SmtpSettings> smtp = new List<SmtpSettings> { new SmtpSettings { id = "1" }, new SmtpSettings { id = "2" } };
        public AppSettings appSettings = new AppSettings { id = Guid.NewGuid().ToString("D") };
        /// <summary>
        /// Path and body of the last request, so that a test can read what the library sent.
        /// </summary>
        public string LastPath;
        public string LastBody;

        private readonly HttpListener listener = new HttpListener();
        private readonly object sync = new object();
        private readonly JsonSerializerSettings json = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
        private static readonly string[] severities = { "low", "medium", "high" };

        public static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : "http://127.0.0.1";
            var port = args.Length > 1 ? int.Parse(args[1]) : 7637;
            var server = Start(port, address, args.Length > 2 ? args[2] : "admin", args.Length > 3 ? args[3] : "admin",
                args.Length > 4 ? args[4] : "1.0", args.Length > 5 ? int.Parse(args[5]) : 10, args.Length > 6 ? args[6] : null);
            Console.WriteLine("Management server stand-in listening on {0}:{1}/ (user {2})", address, port, server.UserName);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts a stand-in in this process; the tests call it with a free port.
        /// </summary>
        public static ManagementServerStandIn Start(int port, string address = "http://127.0.0.1", string userName = "admin", string password = "admin",
            string version = "1.0", int totalLicenses = 10, string displayStringsFile = null)
        {
            var server = new ManagementServerStandIn { UserName = userName, Password = password, Version = version, TotalLicenses = totalLicenses, DisplayStringsFile = displayStringsFile };
            server.groups.Add(new Group { id = Guid.NewGuid().ToString("D"), name = "All Devices", groupType = "RootAllDevices" });
            server.groups.Add(new Group { id = Guid.NewGuid().ToString("D"), name = "Groups", groupType = "RootCustom" });
            server.listener.Prefixes.Add(address.TrimEnd('/') + ":" + port + "/");
            server.listener.Start();
            new Thread(server.Listen) { IsBackground = true }.Start();
            return server;
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Listen()
        {
            try {
                while (listener.IsListening) {
                    var context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Serve(context));
                }
            } catch (Exception) {
                // the listener was closed
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) {
                    body = reader.ReadToEnd();
                }
                object result;
                lock (sync) {
                    LastPath = context.Request.Url.AbsolutePath;
                    LastBody = body;
                    result = Route(context.Request.HttpMethod, LastPath, body, context.Request.Headers["Authorization"]);
                }
                var bytes = result as byte[];
                response.ContentType = bytes != null ? "application/pdf" : "application/json";
                if (bytes == null) {
                    bytes = Encoding.UTF8.GetBytes(result as string ?? (result == null ? "" : JsonConvert.SerializeObject(result, json)));
                }
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            } catch (StatusException ex) {
                response.StatusCode = ex.Code;
            } catch (JsonException) {
                response.StatusCode = 400;
            } catch (Exception) {
                response.StatusCode = 500;
            }
            response.Close();
        }

        private object Route(string method, string path, string body, string authorization)
        {
            var segments = path.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToList();
            if (segments.Count < 2 || !segments[0].Equals("api", StringComparison.OrdinalIgnoreCase)) {
                throw new StatusException(404);
            }
            segments.RemoveAt(0);
            if (segments[0].Equals("v1", StringComparison.OrdinalIgnoreCase)) {
                segments.RemoveAt(0);
            }
            // the second segment is an id, unless it names an action
            string id = segments.Count > 1 ? segments[1] : null;
            var route = segments[0].ToLowerInvariant();
            if (id != null) {
                var action = id.ToLowerInvariant();
                route += action == "verify" || action.EndsWith("tlsenforcement") ? "/" + action : "/{id}";
            }
            if (segments.Count > 2) {
                route += "/" + segments[2].ToLowerInvariant();
            }

            if (method == "POST" && route == "signin") {
                return SignIn(body);
            }
            if (authorization == null || !authorization.StartsWith("Bearer ") || !tokens.Contains(authorization.Substring(7))) {
                throw new StatusException(401);
            }

            switch (method + " " + route) {
                case "POST signout":
                    tokens.Remove(Read<TokenDetails>(body).token);
                    return null;

                case "POST discoveryjobs":
                    return Discover(Read<DiscoveryJob>(body));
                case "GET devices":
                    return devices.Select(WithGroups).ToList();
                case "DELETE devices":
                    foreach (var device in Read<List<string>>(body).Select(FindDevice).ToList()) {
                        devices.Remove(device);
                        foreach (var list in members.Values) {
                            list.Remove(device.id);
                        }
                        deviceCredentials.Remove(device.id);
                        results.Remove(device.id);
                    }
                    return null;
                case "GET alldevicescount":
                    return new Devices { count = devices.Count };
                case "POST verifyjobs":
                    var verify = Read<VerifyDevices>(body);
                    foreach (var device in verify.DeviceIDs.Select(FindDevice)) {
                        device.credentialStatus = device.hasCredentials ? "Success" : "NotTried";
                    }
                    return Record(verify.Name, "Verify");
                case "POST devices/enabletlsenforcement":
                case "POST devices/disabletlsenforcement":
                    foreach (var device in Read<List<string>>(body).Select(FindDevice)) {
                        device.enforceSslCertifcateValidation = route.StartsWith("devices/enable");
                    }
                    return null;

                case "GET groups":
                    return Groups();
                case "POST groups":
                    var group = Read<Group>(body);
                    group.id = Guid.NewGuid().ToString("D");
                    group.groupType = group.groupType ?? "Custom";
                    group.parentGroupId = group.parentGroupId ?? groups.First(g => g.groupType == "RootCustom").id;
                    group.parentGroupName = FindGroup(group.parentGroupId).name;
                    groups.Add(group);
                    members[group.id] = new List<string>();
                    return group;
                case "PUT groups/{id}":
                    var updated = FindGroup(id);
                    JsonConvert.PopulateObject(body, updated);
                    updated.id = id;
                    return null;
                case "DELETE groups/{id}":
                    groups.Remove(FindGroup(id));
                    members.Remove(id);
                    return null;
                case "POST groups/{id}/devices":
                    FindGroup(id);
                    foreach (var device in Read<List<string>>(body).Select(FindDevice)) {
                        if (!Members(id).Contains(device.id)) {
                            Members(id).Add(device.id);
                        }
                    }
                    return null;
                case "DELETE groups/{id}/devices":
                    FindGroup(id);
                    var remove = Read<RemoveDevice>(body);
                    RemoveFromGroup(id, remove.deviceIds.Select(FindDevice).Select(d => d.id).ToList(), remove.removeFromChildrenGroups);
                    return null;
                case "POST devicelist":
                    var filter = Read<DeviceListFilter>(body);
                    return DevicesOf(FindGroup(filter.groupId)).Select(d => filter.includeGroups ? WithGroups(d) : d).ToList();

                case "GET policies":
                    return policies.Select(AsPolicy).ToList();
                case "POST policies":
                    var sent = Read<Policy>(body);
                    var created = new PolicyDetails { id = Guid.NewGuid().ToString("D"), name = sent.name, policyType = sent.policyType, policyState = "New", latestVersion = "1", lastUpdated = Now() };
                    policies.Add(created);
                    return AsPolicy(created);
                case "GET policies/{id}":
                    return FindPolicy(id);
                case "PUT policies/{id}":
                    var policy = FindPolicy(id);
                    var saved = Read<PolicyDetails>(body);
                    policy.name = saved.name;
                    policy.policyState = saved.policyState;
                    policy.policyConfigItems = saved.policyConfigItems;
                    policy.latestVersion = (int.Parse(policy.latestVersion) + 1).ToString();
                    policy.lastUpdated = Now();
                    return null;
                case "DELETE policies/{id}":
                    policies.Remove(FindPolicy(id));
                    locks.Remove(id);
                    return null;
                case "PUT policies/{id}/lockstatus":
                    var locked = FindPolicy(id);
                    var status = locks[id] = Read<PolicyLockStatus>(body);
                    locked.lockedBy = status.isLocked ? status.lockedBy : null;
                    locked.lockedDateTime = status.isLocked ? status.lockedDateTime : null;
                    return null;
                case "GET policies/{id}/lockstatus":
                    FindPolicy(id);
                    return locks.ContainsKey(id) ? locks[id] : new PolicyLockStatus();

                case "POST assessmentjobs":
                    return CreateTask(body, "AssessOnly");
                case "POST assessmentandremediationjobs":
                    return CreateTask(body, "AssessAndRemediate");
                case "GET assessmentjobs/{id}":
                    return FindTask(id, "AssessOnly");
                case "GET assessmentandremediationjobs/{id}":
                    return FindTask(id, "AssessAndRemediate");
                case "PUT assessmentjobs/{id}":
                case "PUT assessmentandremediationjobs/{id}":
                    var task = FindTask(id, route.StartsWith("assessmentjobs") ? "AssessOnly" : "AssessAndRemediate");
                    task.Merge(JObject.Parse(body));
                    task["jobId"] = id;
                    return null;
                case "GET jobs":
                    return jobs.Concat(tasks.Values.Select(AsJob)).ToList();
                case "DELETE jobs":
                    foreach (var jobId in Read<List<string>>(body)) {
                        if (jobs.RemoveAll(j => j.id == jobId) == 0 && !tasks.Remove(jobId)) {
                            throw new StatusException(404);
                        }
                    }
                    return null;

                case "POST retrievesummaryreports":
                    var summary = Read<DeviceSummaryReport>(body);
                    return new DeviceSummaryReportsResult { reportType = summary.reportType.ToString(), reportDateTime = Now(), devices = SummaryRows(summary).ToList() };
                case "POST retrievedetailedreports":
                    var detailed = Read<DeviceDetailsReport>(body);
                    var row = JObject.FromObject(AsRow(FindDevice(detailed.deviceId))).ToObject<PolicyReportResult>();
                    row.policyAssessed = results.ContainsKey(row.id) ? new List<PolicyAssessed> { results[row.id] } : new List<PolicyAssessed>();
                    return new DeviceDetailsReportsResult { reportType = detailed.reportType, reportDateTime = Now(), fromDate = detailed.fromDate, toDate = detailed.toDate, policyDetailsReport = row };
                case "POST policyitemsassessedreports":
                    return ItemsOf(FindGroup(Read<PolicyItemsAssessedFilter>(body).groupId)).GroupBy(i => i.policyItem).Select(items => new PolicyItems {
                        name = items.Key,
                        severityDetails = items.GroupBy(i => i.severityType).Select(s => new SeverityDetails { severity = s.Key, count = s.Count() }).ToList()
                    }).ToList();
                case "GET recommendationsscore/{id}":
                    return Score(FindGroup(id));
                case "POST exportsummaryreportsaspdf":
                    var report = Read<DeviceSummaryReport>(body);
                    return Pdf(new[] { "Summary report: " + report.reportType }.Concat(SummaryRows(report).Select(r => r.name + "  " + r.ipAddress + "  " + r.assessmentStatus)));
                case "POST exportexecutivesummaryreportsaspdf":
                    var executive = FindGroup(Read<ExecutiveSummaryReport>(body).groupId);
                    return Pdf(new[] { "Executive summary: " + executive.name }.Concat(JObject.FromObject(Score(executive)).Properties().Select(p => p.Name + ": " + p.Value)));

                case "PUT globalcredentials":
                    globalCredential = Read<Credential>(body);
                    return null;
                case "GET globalcredentials":
                    return globalCredential;
                case "PUT devices/{id}/credentials":
                    SetCredential(id, Read<Credential>(body));
                    return null;
                case "GET devices/{id}/credentials":
                    FindDevice(id);
                    return deviceCredentials.ContainsKey(id) ? deviceCredentials[id] : null;
                case "PUT devicecredentials":
                    var multi = Read<DeviceCredential>(body);
                    foreach (var deviceId in multi.DeviceIds) {
                        SetCredential(deviceId, multi.credential);
                    }
                    return null;
                case "POST devices/{id}/copyandpastecredentials":
                    FindDevice(id);
                    foreach (var deviceId in Read<List<string>>(body)) {
                        SetCredential(deviceId, deviceCredentials.ContainsKey(id) ? deviceCredentials[id] : null);
                    }
                    return null;

                case "GET smtpsettings":
                    return smtp;
                case "PUT smtpsettings/{id}":
                    var settings = Read<SmtpSettings>(body);
                    settings.id = id;
                    smtp[smtp.IndexOf(FindSmtp(id))] = settings;
                    return null;
                case "POST smtpsettings/{id}/verify":
                    return VerifySmtp(FindSmtp(id));
                case "POST smtpsettings/verify":
                    return VerifySmtp(Read<SmtpSettings>(body));
                case "GET appsettings":
                    return new[] { new { appSettings.id, appSettings.enableRemediation, appSettings.resolveIpToHostName } };
                case "PUT appsettings/{id}":
                    if (id != appSettings.id) {
                        throw new StatusException(404);
                    }
                    appSettings = Read<AppSettings>(body);
                    appSettings.id = id;
                    return null;
                case "GET licenses":
                    return new LicenseDetails { totalLicenses = TotalLicenses, licensesAssigned = devices.Count, licensesAvailable = TotalLicenses - devices.Count };
                case "GET productinfo":
                    return new ProductInfo { name = "Management server stand-in", version = Version, copyright = "Stand-in for testing the library" };
                case "GET displaystrings":
                    return File.ReadAllText(DisplayStringsFile ?? Path.Combine(Path.GetDirectoryName(typeof(SELBELIAManager).Assembly.Location), "Resource", "SELBELIA_Resource_en.json"));
            }
            throw new StatusException(404);
        }

        private INTERNAL_Token SignIn(string form)
        {
            var fields = form.Split('&').Select(f => f.Split(new[] { '=' }, 2)).Where(f => f.Length == 2)
                .ToDictionary(f => Uri.UnescapeDataString(f[0].Replace('+', ' ')), f => Uri.UnescapeDataString(f[1].Replace('+', ' ')));
            string user, password;
            if (!fields.TryGetValue("UserName", out user) || !fields.TryGetValue("Password", out password) || user != UserName || password != Password) {
                throw new StatusException(400);
            }
            var token = new INTERNAL_Token { access_token = Guid.NewGuid().ToString("N"), token_type = "bearer", expires_in = "3600", refresh_token = Guid.NewGuid().ToString("N"), role = "Administrator" };
            tokens.Add(token.access_token);
            return token;
        }

        private DiscoveryJob Discover(DiscoveryJob discovery)
        {
            var addresses = new List<string>(discovery.ipAddresses ?? new List<string>());
            if (discovery.startIPRange != null && discovery.endIPRange != null) {
                for (var address = ToNumber(discovery.startIPRange); address <= ToNumber(discovery.endIPRange); address++) {
                    addresses.Add(new IPAddress(BitConverter.GetBytes((uint)address).Reverse().ToArray()).ToString());
                }
            }
            if (discovery.groupId != null) {
                FindGroup(discovery.groupId);
            }
            foreach (var address in addresses.Where(a => devices.All(d => d.ipAddress != a)).Distinct().ToList()) {
                var device = new Device { id = Guid.NewGuid().ToString("D"), ipAddress = address, discoveryDate = Now(), deviceStatus = "NoInformation" };
                devices.Add(device);
                if (discovery.groupId != null) {
                    Members(discovery.groupId).Add(device.id);
                }
            }
            discovery.discoveryJobId = Record(discovery.discoveryJobName, "Discovery").id;
            return discovery;
        }

        private static long ToNumber(string address)
        {
            return IPAddress.Parse(address).GetAddressBytes().Aggregate(0L, (n, b) => n * 256 + b);
        }

        private Job Record(string name, string type)
        {
            var job = new Job { id = Guid.NewGuid().ToString("D"), name = name, type = type, status = "Completed", lastRunDate = Now() };
            jobs.Add(job);
            return job;
        }

        private JObject CreateTask(string body, string type)
        {
            var task = JObject.Parse(body);
            var group = FindGroup((string)task["groupId"]);
            var policy = FindPolicy((string)task["policyId"]);
            task["jobId"] = Guid.NewGuid().ToString("D");
            task["groupName"] = group.name;
            task["policyName"] = policy.name;
            task["type"] = type;
            task["status"] = "Completed";
            task["lastRunDate"] = Now();
            Assess(group, policy, type == "AssessAndRemediate");
            tasks[(string)task["jobId"]] = task;
            return task;
        }

        /// <summary>
        /// One result per label of the policy whose Include is "true", for each device of the group.
        /// </summary>
        private void Assess(Group group, PolicyDetails policy, bool remediate)
        {
            var config = policy.policyConfigItems == null ? null : JsonConvert.DeserializeObject<PolicyConfigItem>(policy.policyConfigItems);
            var labels = config?.policy?.policyLabels?.labels ?? new List<PolicyConfigItem_PolicyLabel>();
            foreach (var device in DevicesOf(group)) {
                var items = labels.Where(l => l.Include == "true").Select(l => new PolicyItemAssessed {
                    policyItem = l.Name, dateExecuted = Now(), canRemediate = l.Remediation == "true",
                    recommendationState = remediate ? "Completed" : "Suggested", severityType = l.Severity
                }).ToList();
                results[device.id] = new PolicyAssessed { policyName = policy.name, policyItemAssessed = items };
                var highest = items.Select(i => Array.IndexOf(severities, (i.severityType ?? "").ToLowerInvariant())).DefaultIfEmpty(-1).Max();
                device.assessmentStatus = highest < 0 ? "Pass" : new[] { "Low", "Medium", "High" }[highest];
                device.numberOfRecommendations = items.Count;
                device.lastAssessedDate = Now();
                device.lastAssessedPolicyName = policy.name;
            }
        }

        private IEnumerable<ReportRow> SummaryRows(DeviceSummaryReport report)
        {
            return DevicesOf(FindGroup(report.groupId)).Where(d => {
                var items = ItemsOf(d);
                switch (report.reportType) {
                    case ReportType.Assessed: return items.Any();
                    case ReportType.Unassessed: return !items.Any();
                    case ReportType.Remediated: return items.Any(i => i.recommendationState == "Completed");
                    case ReportType.Recommendations: return items.Any(i => i.recommendationState != "Completed");
                    default: return true;
                }
            }).Select(AsRow);
        }

        private RecommendationsScore Score(Group group)
        {
            var items = ItemsOf(group).ToList();
            Func<bool, string, int> count = (remediated, severity) => items.Count(i => (i.recommendationState == "Completed") == remediated && string.Equals(i.severityType, severity, StringComparison.OrdinalIgnoreCase));
            return new RecommendationsScore {
                numRecsHighSeverityNoPass = count(false, "high"), numRecsMediumSeverityNoPass = count(false, "medium"), numRecsLowSeverityNoPass = count(false, "low"),
                numRecsPass = items.Count(i => i.recommendationState == "Completed"),
                numPLsHighSeverityWithPass = count(true, "high"), numPLsMediumSeverityWithPass = count(true, "medium"), numPLsLowSeverityWithPass = count(true, "low")
            };
        }

        /// <summary>
        /// A minimal one-page PDF whose text lines are the lines given.
        /// </summary>
        private static byte[] Pdf(IEnumerable<string> lines)
        {
            var text = new StringBuilder("BT /F1 11 Tf 50 800 Td 14 TL");
            foreach (var line in lines) {
                text.Append(" (" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '");
            }
            text.Append(" ET");
            var objects = new[] {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++) {
                offsets.Add(pdf.Length);
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
            foreach (var offset in offsets) {
                pdf.Append(offset.ToString("D10") + " 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        /// <summary>
        /// Opens TCP to the SMTP server and reads its greeting; "220" means it is ready.
        /// </summary>
        private static SmtpSettingsVerificationResult VerifySmtp(SmtpSettings settings)
        {
            try {
                using (var client = new TcpClient()) {
                    if (!client.ConnectAsync(settings.server, settings.port).Wait(3000)) {
                        return new SmtpSettingsVerificationResult { status = "Failed", errorCode = "Timeout", errorMessage = "No connection to " + settings.server + ":" + settings.port };
                    }
                    var stream = client.GetStream();
                    stream.ReadTimeout = 3000;
                    var greeting = new StreamReader(stream, Encoding.ASCII).ReadLine() ?? "";
                    if (greeting.StartsWith("220")) {
                        return new SmtpSettingsVerificationResult { status = "Success" };
                    }
                    return new SmtpSettingsVerificationResult { status = "Failed", errorCode = greeting.Length >= 3 ? greeting.Substring(0, 3) : "NoGreeting", errorMessage = greeting };
                }
            } catch (Exception ex) {
                var error = ex.GetBaseException();
                return new SmtpSettingsVerificationResult { status = "Failed", errorCode = error.GetType().Name, errorMessage = error.Message };
            }
        }

        private void SetCredential(string deviceId, Credential credential)
        {
            FindDevice(deviceId).hasCredentials = true;
            deviceCredentials[deviceId] = credential;
        }

        private void RemoveFromGroup(string groupId, List<string> deviceIds, bool fromChildren)
        {
            Members(groupId).RemoveAll(deviceIds.Contains);
            if (fromChildren) {
                foreach (var child in groups.Where(g => g.parentGroupId == groupId).ToList()) {
                    RemoveFromGroup(child.id, deviceIds, true);
                }
            }
        }

        private List<Group> Groups()
        {
            foreach (var group in groups) {
                group.devicesCount = DevicesOf(group).Count();
            }
            return groups;
        }

        private List<string> Members(string groupId)
        {
            if (!members.ContainsKey(groupId)) {
                members[groupId] = new List<string>();
            }
            return members[groupId];
        }

        /// <summary>
        /// The RootAllDevices group holds every device; any other group its members.
        /// </summary>
        private IEnumerable<Device> DevicesOf(Group group)
        {
            return group.groupType == "RootAllDevices" ? devices : devices.Where(d => Members(group.id).Contains(d.id));
        }

        private Device WithGroups(Device device)
        {
            device.groups = Groups().Where(g => DevicesOf(g).Contains(device)).ToList();
            return device;
        }

        private IEnumerable<PolicyItemAssessed> ItemsOf(Device device)
        {
            return results.ContainsKey(device.id) ? results[device.id].policyItemAssessed : new List<PolicyItemAssessed>();
        }

        private IEnumerable<PolicyItemAssessed> ItemsOf(Group group)
        {
            return DevicesOf(group).SelectMany(ItemsOf);
        }

        private static ReportRow AsRow(Device d)
        {
            return new ReportRow {
                id = d.id, name = d.name, hostName = d.hostName, model = d.model, ipAddress = d.ipAddress, hasCredentials = d.hasCredentials,
                credentialStatus = d.credentialStatus, deviceSupportedStatus = d.deviceSupportedStatus, isLicensed = d.isLicensed, isAuthorized = d.isAuthorized,
                deviceStatus = d.deviceStatus, deviceStatusExtended = d.deviceStatusExtended, lastAssessed = d.lastAssessedDate,
                assessmentStatus = d.assessmentStatus, numberRecommendations = d.numberOfRecommendations
            };
        }

        private static Policy AsPolicy(PolicyDetails p)
        {
            return new Policy { id = p.id, name = p.name, lastUpdated = p.lastUpdated, lastUsed = p.lastUsed, version = p.latestVersion, lockedBy = p.lockedBy, lockedDateTime = p.lockedDateTime, policyState = p.policyState, policyType = p.policyType };
        }

        private static Job AsJob(JObject task)
        {
            var job = task.ToObject<Job>();
            job.id = (string)task["jobId"];
            return job;
        }

        private Device FindDevice(string id)
        {
            return devices.Find(d => d.id == id) ?? throw new StatusException(404);
        }

        private Group FindGroup(string id)
        {
            return groups.Find(g => g.id == id) ?? throw new StatusException(404);
        }

        private PolicyDetails FindPolicy(string id)
        {
            return policies.Find(p => p.id == id) ?? throw new StatusException(404);
        }

        private JObject FindTask(string id, string type)
        {
            JObject task;
            if (!tasks.TryGetValue(id, out task) || (string)task["type"] != type) {
                throw new StatusException(404);
            }
            return task;
        }

        private SmtpSettings FindSmtp(string id)
        {
            return smtp.Find(s => s.id == id) ?? throw new StatusException(404);
        }

        private static T Read<T>(string body)
        {
            return JsonConvert.DeserializeObject<T>(body);
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
        }

        private class StatusException : Exception
        {
            public readonly int Code;

            public StatusException(int code)
            {
                Code = code;
            }
        }
    }
}

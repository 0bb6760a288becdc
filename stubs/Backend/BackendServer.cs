// Stand-in for the game's backend server: register, login, refresh, get-user-data and set-user-data over HTTP on a loopback port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Backend
{
    public class BackendServer
    {
        private const int BadRequest = 1000;
        private const int InvalidSessionToken = 1001;
        private const int SessionTokenExpired = 1002;
        private const int InvalidLoginToken = 1003;
        private const int InvalidRefreshToken = 1004;

        private const string SessionTokenField = "sessionToken";

        private readonly TimeSpan _sessionLifetime;
        private readonly string _usersFile;
        private readonly object _gate = new object();
        private readonly List<BackendUser> _users = new List<BackendUser>();
        private readonly Dictionary<string, (string UserId, DateTime Expires)> _sessions =
            new Dictionary<string, (string UserId, DateTime Expires)>();
        private readonly List<string> _log = new List<string>();
        private HttpListener _listener;

        public string Url { get; private set; }

        public BackendServer(TimeSpan sessionLifetime, string dataFolder)
        {
            _sessionLifetime = sessionLifetime;
            Directory.CreateDirectory(dataFolder);
            _usersFile = Path.Combine(dataFolder, "backend-users.json");

            if (File.Exists(_usersFile))
            {
                _users = JsonConvert.DeserializeObject<List<BackendUser>>(File.ReadAllText(_usersFile));
            }
        }

        public IReadOnlyList<string> Log
        {
            get
            {
                lock (_gate)
                {
                    return _log.ToList();
                }
            }
        }

        public IReadOnlyList<BackendUser> Users
        {
            get
            {
                lock (_gate)
                {
                    return _users.ToList();
                }
            }
        }

        public void Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Url = $"http://127.0.0.1:{port}/";
            _listener = new HttpListener();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _ = Listen(_listener);
        }

        public void Stop()
        {
            _listener.Close();
        }

        private async Task Listen(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext context;

                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }

                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string text;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                text = reader.ReadToEnd();
            }

            var route = context.Request.Url.Segments.Last().Trim('/');
            int status;
            JObject answer;

            lock (_gate)
            {
                try
                {
                    var body = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
                    var sessionToken = context.Request.Headers[SessionTokenField] ?? (string)body[SessionTokenField];
                    (status, answer) = Dispatch(route, body, sessionToken);
                }
                catch (JsonException exception)
                {
                    (status, answer) = Error(400, BadRequest, exception.Message);
                }

                _log.Add($"{route} {status}");
            }

            var bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private (int, JObject) Dispatch(string route, JObject body, string sessionToken)
        {
            switch (route)
            {
                case "register":
                    return Register((string)body["androidId"]);
                case "login":
                    return Login((string)body["loginToken"]);
                case "refresh":
                    return Refresh((string)body["refreshToken"]);
                case "get-user-data":
                    return WithUser(sessionToken, user => new JObject { ["userData"] = user.UserData });
                case "set-user-data":
                    return WithUser(sessionToken, user =>
                    {
                        user.UserData = body["userData"];
                        Save();
                        return new JObject();
                    });
                default:
                    return Error(404, BadRequest, $"Unknown method {route}");
            }
        }

        private (int, JObject) Register(string deviceId)
        {
            var user = _users.FirstOrDefault(u => u.DeviceId == deviceId);

            if (user == null)
            {
                user = new BackendUser { Id = NewToken(), DeviceId = deviceId };
                _users.Add(user);
            }

            user.LoginToken = NewToken();
            Save();
            return (200, new JObject { ["loginToken"] = user.LoginToken });
        }

        private (int, JObject) Login(string loginToken)
        {
            var user = _users.FirstOrDefault(u => u.LoginToken == loginToken);
            return user == null ? Error(401, InvalidLoginToken, "Unknown login token") : IssueSession(user);
        }

        private (int, JObject) Refresh(string refreshToken)
        {
            var user = _users.FirstOrDefault(u => refreshToken != null && u.RefreshToken == refreshToken);
            return user == null ? Error(401, InvalidRefreshToken, "Unknown refresh token") : IssueSession(user);
        }

        private (int, JObject) IssueSession(BackendUser user)
        {
            var sessionToken = NewToken();
            _sessions[sessionToken] = (user.Id, DateTime.UtcNow + _sessionLifetime);
            user.RefreshToken = NewToken();
            Save();
            return (200, new JObject { ["sessionToken"] = sessionToken, ["refreshToken"] = user.RefreshToken });
        }

        private (int, JObject) WithUser(string sessionToken, Func<BackendUser, JObject> action)
        {
            if (string.IsNullOrEmpty(sessionToken) || !_sessions.TryGetValue(sessionToken, out var session))
            {
                return Error(401, InvalidSessionToken, "Unknown session token");
            }

            if (session.Expires <= DateTime.UtcNow)
            {
                _sessions.Remove(sessionToken);
                return Error(401, SessionTokenExpired, "Session token expired");
            }

            return (200, action(_users.First(u => u.Id == session.UserId)));
        }

        private static (int, JObject) Error(int status, int errorCode, string message)
        {
            return (status, new JObject { ["errorCode"] = errorCode, ["message"] = message });
        }

        private static string NewToken() => Guid.NewGuid().ToString("N");

        private void Save()
        {
            File.WriteAllText(_usersFile, JsonConvert.SerializeObject(_users, Formatting.Indented));
        }
    }
}

/*
 * Tests the controller tree, the execution strategies, the request conveyor steps, the request
 * manager and the harvest notification scheduler, each built directly with small fakes instead of
 * a running game. Probe exposes a controller's protected calls, and Login counts authentications.
 * OnlineAfterFirstCheck reports offline only on its first read, and Http records what it is sent
 * and answers with a set status and body. Manager wires an ApiRequestManager to a fixed base URL
 * so the assertions can check the exact URI, method, header and body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ApiCommunication.API.Infra;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Exceptions;
using ApiCommunication.Http;
using ApiCommunication.Logger;
using ApiCommunication.Network;
using ColorGarden.Communication;
using ColorGarden.Communication.Communicators;
using ColorGarden.Communication.RequestConveyor;
using ColorGarden.Notification.Local;
using ColorGarden.Notification.Settings;
using ColorGarden.Player;
using Core;
using Core.Http;
using Infra.Communication;
using Infra.Communication.Exceptions;
using Infra.Communication.Strategy;
using Infra.Controllers.Core;
using Xunit;
using Zenject;
using HttpMethod = Core.Http.HttpMethod;

namespace ColorGarden.Tests
{
    public class InfraTests
    {
        [Fact]
        public void ControllersCompleteOrCancelOnceAndPassEventsUpAndDown()
        {
            var container = new DiContainer();
            container.Bind<Probe>().AsTransient();
            container.BindInstance(new ControllerFactory(container, new SceneContextRegistry()));
            // Probe's constructor stores itself in Last, so after Add, Probe.Last is the child
            // just created.
            var root = container.Resolve<Probe>();
            root.Start();

            // Completing the first child resolves its task with "done"; the second child stays
            // pending until the root stops.
            var completed = root.Add();
            Probe.Last.Finish("done");
            var cancelled = root.Add();
            var child = Probe.Last;
            // A bubbling event from the child reaches the root but not the child itself. A diving
            // event from the root reaches the child but not the root.
            child.Bubble("up");
            root.Dive("down");
            // Stopping the root cancels the pending child, so the later Finish("late") changes
            // nothing and the task reads as cancelled.
            root.Stop();
            child.Finish("late");

            // Both tasks have already completed, so Result does not block.
            Assert.Equal("done", completed.Result.Result);
            Assert.True(cancelled.Result.IsCancelled);
            Assert.Equal(new object[] { "up" }, root.Handled);
            Assert.Equal(new object[] { "down" }, child.Handled);
        }

        [Fact]
        public async Task StrategiesRenewTheSessionOnAuthErrorsOnlyAndIgnoreAppExceptions()
        {
            var login = new Login();
            IExecutionStrategies strategies = new ExecutionStrategies(login);
            var calls = 0;

            // The first call throws an expired-token error, which triggers one login and a retry
            // that returns 7.
            Assert.Equal(7, await strategies.RetryOnAuthException<int, ApiResponseException>(
                () => ++calls == 1 ? throw new ApiResponseException(ResponseErrorCode.SessionTokenExpired, "") : Task.FromResult(7)));
            // A bad-request error is rethrown without logging in or retrying.
            await Assert.ThrowsAsync<ApiResponseException>(() => strategies.RetryOnAuthException<int, ApiResponseException>(
                () => throw new ApiResponseException(ResponseErrorCode.BadRequest, "")));
            // A NoInternetException, caught as an AppException, gives the fallback 5, while an
            // exception outside that type passes through.
            Assert.Equal(5, await strategies.IgnoreException<AppException, int>(() => throw new NoInternetException(""), 5));
            await Assert.ThrowsAsync<InvalidOperationException>(() => strategies.IgnoreException<AppException, int>(
                () => throw new InvalidOperationException()));
            // Only the first lambda counts calls, giving two calls and a single login.
            Assert.Equal((2, 1), (calls, login.Calls));
        }

        [Theory]
        [InlineData(false, true, "old,new")]
        [InlineData(true, true, "old")]
        [InlineData(false, false, "old")]
        public async Task AnExpiredSessionIsRenewedAndTheCallRetriedWithTheNewToken(bool authRequest, bool loginSucceeds, string sent)
        {
            // The session already holds "new", so a retry after login reads that token; the fake
            // login itself changes nothing.
            var session = new GameSession();
            session.UpdateUserSession(new UserSession("new", "refresh"));
            var step = new ExpiredSessionTokenRequestConveyorStep(session);
            step.SetLoginExecutor(new Login { Succeeds = loginSucceeds });
            var tokens = new List<string>();
            var rpc = new RpcAddress(ServerCommunicator.UserData, "get-user-data").WithParameter("sessionToken", "old");

            // The first send throws an expired-token error and the second returns 1, so the
            // recorded tokens show whether a retry happened and with which token.
            var call = step.Execute(rpc, new RequestExecutionParams(false, authRequest), address =>
            {
                tokens.Add(address.Parameters["sessionToken"]);
                return tokens.Count == 1 ? throw new ApiResponseException(ResponseErrorCode.SessionTokenExpired, "") : Task.FromResult(1);
            });

            // A normal request with a working login retries with "new"; an auth request, or a
            // failed login, rethrows after sending only "old".
            if (sent.Contains(','))
                Assert.Equal(1, await call);
            else
                await Assert.ThrowsAsync<ApiResponseException>(() => call);
            Assert.Equal(sent, string.Join(",", tokens));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task AnOfflineRequestIsRepeatedOnlyWhenAsked(bool repeatOnFailure)
        {
            // The network monitor is offline on its first check only. A request marked to repeat
            // succeeds on its second attempt with the fake's "{}" answer, while an unmarked one
            // fails with NoInternetException.
            var requester = new Requester(Manager(new Http()), new EnableCommunicationConveyorStep(new OnlineAfterFirstCheck()),
                new ExpiredSessionTokenRequestConveyorStep(new GameSession()), new RepeatRequestConveyorStep());
            var call = requester.MakeRequest<object>(new RpcAddress(ServerCommunicator.UserData, "get-user-data", RequestPlacement.Header, HttpMethod.Get),
                () => new { }, new RequestExecutionParams(repeatOnFailure), Newtonsoft.Json.JsonConvert.SerializeObject, "");

            if (repeatOnFailure)
                Assert.NotNull(await call);
            else
                await Assert.ThrowsAsync<NoInternetException>(() => call);
        }

        [Fact]
        public async Task RequestsArePlacedAndAddressedAndErrorsMapped()
        {
            var http = new Http();
            var manager = Manager(http);

            Func<object, string> json = Newtonsoft.Json.JsonConvert.SerializeObject;
            // Header placement puts the session token into a header and leaves the GET without
            // content, which is why the expected text ends in a space. The URI is the base URL
            // plus userdata/get-user-data.
            await manager.Send<object>(new RpcAddress(ServerCommunicator.UserData, "get-user-data", RequestPlacement.Header,
                HttpMethod.Get).WithParameter("sessionToken", "t"), () => new { }, json, "");
            Assert.Equal("GET http://h/api/userdata/get-user-data t ", $"{http.Sent.Method} {http.Sent.RequestUri} {http.Sent.Headers.GetValues("sessionToken").Single()} {http.Sent.Content}");

            http.Status = HttpStatusCode.Unauthorized;
            http.Answer = "{\"errorCode\":1002,\"message\":\"m\"}";
            // The refresh call uses POST by default and merges its sessionToken parameter into the
            // JSON body beside the request's own fields.
            var refresh = new RpcAddress(ServerCommunicator.Login, "refresh").WithParameter("sessionToken", "t").WithExpectNonSuccessStatusCode();
            // A 401 whose body carries an error code becomes an ApiResponseException with that
            // code.
            var error = await Assert.ThrowsAsync<ApiResponseException>(() => manager.Send<object>(refresh, () => new { a = 1 }, json, "application/json"));
            Assert.Equal(1002, error.ErrorCode);
            Assert.Equal("POST {\"a\":1,\"sessionToken\":\"t\"}", $"{http.Sent.Method} {http.SentBody}");

            // A 500 must still map to some AppException, whether its body is a JSON message or
            // plain text.
            http.Status = HttpStatusCode.InternalServerError;
            foreach (var answer in new[] { "{\"message\":\"Internal Server Error\"}", "Internal Server Error" })
            {
                http.Answer = answer;
                await Assert.ThrowsAnyAsync<AppException>(() => manager.Send<object>(refresh, () => new { }, json, "application/json"));
            }
        }

        [Fact]
        public void TheCoinsHarvestNotificationIsScheduledOnceADay()
        {
            // Points persistentDataPath at a new temporary folder, so the test starts without any
            // date saved by an earlier run.
            UnityEngine.Application.persistentDataPath = System.IO.Directory.CreateTempSubdirectory("colorgarden").FullName;
            var storage = new PlayerPrefsLocalStorage();
            var scheduler = new CoinsHarvestLocalNotificationScheduler(storage, null, null, new List<LocalNotificationSettings>
            {
                new LocalNotificationSettings { Type = LocalNotificationType.CoinsHarvest, Messages = new List<NotificationMessage> { new NotificationMessage { Title = "t" } } }
            });

            // With nothing stored, one notification is scheduled, more than four hours ahead.
            Assert.True(scheduler.GetNotifications().Single().FireTime > DateTime.Now.AddHours(4));
            // Storing today's date under today's short date string marks the day as done, and no
            // notification is produced.
            storage.SetData(DateTime.Now.Date.ToString("d"), DateTime.Now.Date);
            Assert.Empty(scheduler.GetNotifications());
        }

        /// <summary>
        /// Exposes the protected calls of ControllerWithResultBase and records each event that
        /// reaches HandleEvent.
        /// </summary>
        private sealed class Probe : ControllerWithResultBase<string>
        {
            public Probe(ControllerFactory factory) : base(factory) => Last = this;

            public static Probe Last { get; private set; }

            public List<object> Handled { get; } = new List<object>();

            public Task<OperationResult<string>> Add() => CreateAndAddController<Probe, string>();

            public void Finish(string result) => Complete(result);

            public void Bubble(object e) => DispatchBubblingEvent(e);

            public void Dive(object e) => DispatchDivingEvent(e);

            protected override bool HandleEvent(object e)
            {
                Handled.Add(e);
                return true;
            }
        }

        /// <summary>
        /// Counts each authentication and returns Succeeds; ++Calls &gt; 0 is always true, so only
        /// Succeeds decides the result.
        /// </summary>
        private sealed class Login : ILoginService
        {
            public bool Succeeds = true;
            public int Calls;

            public Task<bool> Authenticate() => Task.FromResult(++Calls > 0 && Succeeds);
        }

        private static ApiRequestManager Manager(IHttpService http)
            => new ApiRequestManager(new UriResolver(new CommunicationSettings { BaseUrl = "http://h/api/" }), http, new JsonFormatter(), new ApiLogger());

        /// <summary>
        /// Every read of IsOnline counts as a check, so only the very first read returns false.
        /// </summary>
        private sealed class OnlineAfterFirstCheck : Core.Network.INetworkStatusMonitor
        {
            private int _checks;

            public bool IsOnline => ++_checks > 1;
        }

        /// <summary>
        /// Keeps the last request and its body text, which is read before the response is built,
        /// and answers every send with Status and Answer.
        /// </summary>
        private sealed class Http : IHttpService
        {
            public HttpRequestMessage Sent;
            public string SentBody;
            public HttpStatusCode Status = HttpStatusCode.OK;
            public string Answer = "{}";

            public Task<HttpResponseMessage> Send(HttpRequestMessage request)
            {
                SentBody = request.Content?.ReadAsStringAsync().Result;
                return Task.FromResult(new HttpResponseMessage(Status) { Content = new StringContent(Answer), RequestMessage = Sent = request });
            }
        }
    }
}

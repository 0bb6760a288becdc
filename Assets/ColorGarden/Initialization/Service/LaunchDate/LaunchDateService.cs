/*
 * Records the time of the first launch in local storage and exposes it after initialization, so
 * every later run reads back the same stored date.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Infra.Core;

namespace ColorGarden.Initialization.Service.LaunchDate
{
    public class LaunchDateService : IService, ILaunchDateService
    {
        private const string FirstLaunchDateKey = "FirstLaunchDate";

        private readonly ILocalStorage _localStorage;

        public DateTime FirstLaunchDate { get; private set; }

        public LaunchDateService(ILocalStorage localStorage)
        {
            _localStorage = localStorage;
        }

        public Task Initialize(CancellationToken stopToken)
        {
            FirstLaunchDate = _localStorage.GetData<DateTime>(FirstLaunchDateKey);

            // A MinValue result, which is DateTime's default, counts as no stored date. The
            // current local time is then saved and used from this run onward.
            if (FirstLaunchDate == DateTime.MinValue)
            {
                FirstLaunchDate = DateTime.Now;
                _localStorage.SetData(FirstLaunchDateKey, FirstLaunchDate);
            }

            return Task.CompletedTask;
        }
    }
}

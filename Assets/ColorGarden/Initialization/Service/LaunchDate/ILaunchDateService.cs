/*
 * Contract exposing the date the application was first launched.
 */
using System;

namespace ColorGarden.Initialization.Service.LaunchDate
{
    public interface ILaunchDateService
    {
        DateTime FirstLaunchDate { get; }
    }
}

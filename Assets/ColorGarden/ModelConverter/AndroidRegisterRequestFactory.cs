/*
 * Builds the Android registration body as a field dictionary holding the device id, serial number,
 * advertising id, a fixed client type and the app version. All values are read again on every
 * Create call. The advertising id is whatever the service has cached at that moment, which is null
 * if its initialization has not finished.
 */
using System.Collections.Generic;
using ApiCommunication.API.Infra.Conveyor;
using ColorGarden.Communication.Authentication.Android;
using ColorGarden.Communication.Authentication.Standalone;
using UnityEngine;

namespace ColorGarden.ModelConverter
{
    public class AndroidRegisterRequestFactory
    {
        private const string ClientType = "android-google";

        private readonly IAndroidDeviceIdProvider _deviceIdProvider;
        private readonly IAndroidSerialNumberProvider _serialNumberProvider;
        private readonly IAdvertisingIdProviderService _advertisingIdProviderService;

        public AndroidRegisterRequestFactory(IAndroidDeviceIdProvider deviceIdProvider,
            IAndroidSerialNumberProvider serialNumberProvider,
            IAdvertisingIdProviderService advertisingIdProviderService)
        {
            _deviceIdProvider = deviceIdProvider;
            _serialNumberProvider = serialNumberProvider;
            _advertisingIdProviderService = advertisingIdProviderService;
        }

        public Dictionary<string, object> Create()
        {
            return new UniformRequest()
                .WithField("androidId", _deviceIdProvider.GetAndroidId())
                .WithField("serialNumber", _serialNumberProvider.GetSerialNumber())
                .WithField("advertisingId", _advertisingIdProviderService.GetAdvertisingId())
                .WithField("clientType", ClientType)
                .WithField("clientVersion", Application.version)
                .Fields;
        }
    }
}

/*
 * Zenject installer asset that binds the serialized list of local notification settings as a
 * single instance. Consumers inject the List<LocalNotificationSettings> itself and share the same
 * list.
 */
using System.Collections.Generic;
using ColorGarden.Notification.Settings;
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "LocalNotificationSettingsInstaller", menuName = "Installers/LocalNotificationSettingsInstaller")]
public class LocalNotificationSettingsInstaller : ScriptableObjectInstaller<LocalNotificationSettingsInstaller>
{
    [SerializeField]
    private List<LocalNotificationSettings> _settings;

    public override void InstallBindings()
    {
        Container.BindInstance(_settings);
    }
}

// The player's stand-in for the Unity player: it builds the ProjectContext and the scenes, runs the frame loop and
// carries out the typed commands (tree, click, type, wait, quit) that stand in for the touch screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Backend;
using ColorGarden;
using ColorGarden.Communication;
using ColorGarden.Initialization;
using ColorGarden.Installers;
using ColorGarden.Notification.Settings;
using Infra.AdVideoReward;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

namespace Player
{
    public class Game : IDisposable
    {
        private readonly BackendServer _backend;
        private readonly List<ScriptableObject> _assets = new List<ScriptableObject>();

        public Game(string dataFolder, bool development = false, string backendUrl = null, TimeSpan? sessionLifetime = null)
        {
            PlayerLoop.Reset();
            PlayerLoop.Install();
            Application.persistentDataPath = dataFolder;
            Debug.isDebugBuild = development;
            // A Unity player starts its statics fresh at each launch; here several Game instances
            // share one process, so the init flag and cached progress are cleared.
            typeof(GameInitializer).GetProperty("IsRunned", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            typeof(PlayerProgression).GetField("_progress", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);

            // With no backend URL, a local BackendServer under the data folder takes the remote
            // backend's place; Dispose stops it.
            if (backendUrl == null)
            {
                _backend = new BackendServer(sessionLifetime ?? TimeSpan.FromHours(1), Path.Combine(dataFolder, "backend"));
                _backend.Start();
                backendUrl = _backend.Url;
            }
            BackendUrl = backendUrl;

            new ProjectContext(CreateProjectInstallers());
            SceneManager.RegisterScene(0, () => BuildScene("Init", null, Scenes.Init));
            SceneManager.RegisterScene(1, () => BuildScene("Loader", typeof(LoaderSceneContextInstaller), Scenes.Loader));
            SceneManager.RegisterScene(2, () => BuildScene("Game", typeof(GameSceneContextInstaller), Scenes.Game));
        }

        public string BackendUrl { get; }

        public BackendServer Backend => _backend;

        public bool RealTime { get; set; }

        public bool QuitRequested { get; private set; }

        public void Start()
            => SceneManager.LoadScene(0);

        public void Run(float seconds)
        {
            if (RealTime)
                PlayerLoop.RunRealtime(seconds);
            else
                PlayerLoop.Advance(seconds);
        }

        public bool RunUntil(Func<bool> condition, float timeoutSeconds = 10)
            => PlayerLoop.RunUntil(condition, timeoutSeconds);

        public GameObject Find(string path)
            => PlayerLoop.Find(path);

        public string Execute(string line)
        {
            var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var argument = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts.Length == 0 ? "" : parts[0])
            {
                case "":
                    return "";
                case "tree":
                    return Tree();
                case "click":
                    return Click(argument);
                case "type":
                    return Type(argument);
                case "wait":
                    Run(float.Parse(argument, CultureInfo.InvariantCulture));
                    return "";
                case "quit":
                    PlayerLoop.SetFocus(false);
                    QuitRequested = true;
                    return "";
                default:
                    return "unknown command: " + line;
            }
        }

        public string Tree()
        {
            var text = new StringBuilder();
            foreach (var root in PlayerLoop.ActiveRoots())
                AppendTree(root, text);
            return text.ToString().TrimEnd();
        }

        public void Dispose()
        {
            _backend?.Stop();
            PlayerLoop.Reset();
        }

        private string Click(string path)
        {
            var target = Find(path);
            if (target == null)
                return "not found: " + path;
            var slider = target.GetComponent<Slider>();
            if (slider != null)
                slider.value = slider.value == slider.minValue ? slider.maxValue : slider.minValue;
            else if (!PlayerLoop.Click(target))
                return "not clickable: " + path;
            return "clicked " + path;
        }

        private string Type(string argument)
        {
            var parts = argument.Split(' ', 2);
            var input = Find(parts[0])?.GetComponent<TMP_InputField>();
            if (input == null)
                return "no input field: " + parts[0];
            input.text = parts.Length > 1 ? parts[1] : "";
            return "typed " + parts[0];
        }

        private static void AppendTree(GameObject gameObject, StringBuilder text)
        {
            if (!gameObject.activeInHierarchy)
                return;

            text.Append(PlayerLoop.PathOf(gameObject));
            foreach (var component in gameObject.GetComponents<Component>())
            {
                switch (component)
                {
                    case TextMeshProUGUI label when !string.IsNullOrEmpty(label.text):
                        text.Append(" \"").Append(label.text).Append('"');
                        break;
                    case TMP_InputField input:
                        text.Append(" [input \"").Append(input.text).Append("\"]");
                        break;
                    case Button button:
                        text.Append(button.interactable ? " [button]" : " [button disabled]");
                        break;
                    case Slider slider:
                        text.Append(" [switch ").Append(slider.value == slider.minValue ? "on" : "off").Append(']');
                        break;
                    case IPointerClickHandler:
                        text.Append(" [clickable]");
                        break;
                }
            }
            text.AppendLine();

            foreach (Transform child in gameObject.transform)
                AppendTree(child.gameObject, text);
        }

        private IEnumerable<IInstaller> CreateProjectInstallers()
        {
            var gameData = Resources.Load<TextAsset>("GameData");
            var notifications = JsonConvert.DeserializeObject<List<LocalNotificationSettings>>(Resources.Load<TextAsset>("LocalNotificationSettings").text);
            var installers = new List<IInstaller>
            {
                Asset<CommunicationSettingsInstaller>(new CommunicationSettings { BaseUrl = BackendUrl }),
                Asset<LoggerConfigurationInstaller>(),
                Asset<SoundsInstaller>(),
                Asset<AtoBConfigurationInstaller>(),
                Asset<GameDataInstaller>(gameData),
                Asset<LocalNotificationSettingsInstaller>(notifications),
                Asset<GameSettingsInstaller>(),
                Asset<RewardedVideoInstaller>()
            };

            var host = new GameObject("ProjectContext");
            UnityEngine.Object.DontDestroyOnLoad(host);
            host.SetActive(false);
            installers.Add(host.AddComponent<ProjectContextInstaller>());
            var prefabInstaller = host.AddComponent<ProjectContextPrefabInstaller>();
            SetFields(prefabInstaller, CreatePrefab(host, "LoadingScreen", "LoadingScreenView"));
            installers.Add(prefabInstaller);
            return installers;
        }

        private T Asset<T>(params object[] values) where T : ScriptableObject
        {
            var asset = ScriptableObject.CreateInstance<T>();
            SetFields(asset, values);
            PlayerLoop.FillSceneData(asset);
            _assets.AddRange(PlayerLoop.SerializedFields(asset).Select(field => field.GetValue(asset)).OfType<ScriptableObject>());
            return asset;
        }

        private static GameObject CreatePrefab(GameObject holder, string name, params string[] types)
        {
            var prefab = new GameObject(name);
            prefab.transform.SetParent(holder.transform);
            foreach (var type in types)
                prefab.AddComponent(FindType(type));
            PlayerLoop.FillSceneData(prefab);
            return prefab;
        }

        /// <summary>
        /// Scenes are built from SceneEntry lists rather than loaded from scene files; entries
        /// marked inactive are switched off only after wiring and the container have run.
        /// </summary>
        private void BuildScene(string name, System.Type installer, IEnumerable<SceneEntry> entries)
        {
            var root = new GameObject(name);
            root.SetActive(false);

            var built = new List<(SceneEntry Entry, GameObject Object, Component[] Components)>();
            foreach (var entry in entries)
            {
                var gameObject = Child(root, entry.Path);
                built.Add((entry, gameObject, entry.Types.Select(type => gameObject.AddComponent(FindType(type))).ToArray()));
            }

            // Engine UI components get no references filled and no ZenjectBinding.
            var sceneComponents = built.SelectMany(item => item.Components)
                .Where(component => component.GetType().Assembly != typeof(Button).Assembly)
                .ToList();
            foreach (var component in sceneComponents)
                Wire(component, sceneComponents);
            PlayerLoop.FillSceneData(root);

            if (installer != null)
            {
                foreach (var item in built.Where(item => item.Components.Any(sceneComponents.Contains)))
                {
                    var binding = item.Object.AddComponent<ZenjectBinding>();
                    binding.Components = item.Components;
                    binding.Identifier = item.Entry.Id;
                }
                var context = root.AddComponent<SceneContext>();
                context.Installers.Add((MonoInstaller)root.AddComponent(installer));
                context.Run();
            }

            foreach (var item in built.Where(item => !item.Entry.Active))
                item.Object.SetActive(false);
            root.SetActive(true);
        }

        private static GameObject Child(GameObject root, string path)
        {
            var current = root;
            foreach (var name in path.Split('/'))
            {
                var next = current.transform.Cast<Transform>().FirstOrDefault(child => child.name == name)?.gameObject;
                if (next == null)
                {
                    next = new GameObject(name);
                    next.transform.SetParent(current.transform);
                }
                current = next;
            }
            return current;
        }

        private void Wire(Component component, List<Component> sceneComponents)
        {
            foreach (var field in PlayerLoop.SerializedFields(component).Where(field => field.GetValue(component) == null))
            {
                var named = Descendant(component.transform, field.Name.TrimStart('_'));
                if (named != null && field.FieldType == typeof(GameObject))
                {
                    field.SetValue(component, named.gameObject);
                    continue;
                }
                if (named != null && typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(component, named.GetComponent(field.FieldType) ?? named.gameObject.AddComponent(field.FieldType));
                    continue;
                }
                var candidates = sceneComponents.Cast<UnityEngine.Object>().Where(field.FieldType.IsInstanceOfType)
                    .Concat(_assets.Where(field.FieldType.IsInstanceOfType))
                    .ToList();
                if (candidates.Count == 1)
                    field.SetValue(component, candidates[0]);
            }
        }

        private static Transform Descendant(Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                var found = child.name == name ? child : Descendant(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static void SetFields(object target, params object[] values)
        {
            foreach (var value in values)
                PlayerLoop.SerializedFields(target).First(field => field.FieldType.IsInstanceOfType(value)).SetValue(target, value);
        }

        private static System.Type FindType(string name)
            => new[] { typeof(GameInitializer).Assembly, typeof(Game).Assembly, typeof(Button).Assembly }
                .SelectMany(assembly => assembly.GetTypes())
                .Single(type => type.Name == name && typeof(Component).IsAssignableFrom(type));
    }
}

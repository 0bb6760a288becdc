// Stand-in for UnityEngine.Material: keeps the colours set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        public Color GetColor(string name) => _colors.TryGetValue(name, out var color) ? color : Color.white;
        public void SetColor(string name, Color value) => _colors[name] = value;
    }
}

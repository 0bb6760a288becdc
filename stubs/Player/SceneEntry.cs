// The player's stand-in for one object of a Unity scene: its path under the scene root, its components (type names
// in the game, player or engine assembly), the id of its ZenjectBinding and whether it starts active. A serialized
// reference left empty is set to the descendant named after the field, else to the scene's or settings' only match.
namespace Player
{
    public record SceneEntry(string Path, string[] Types, string Id = null, bool Active = true);
}

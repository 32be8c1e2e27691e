// Stand-in for Unity modules that src/ only imports (`using UnityEngine.Networking;`, `using UnityEngine.Analytics;`)
// and from which it uses no type: a namespace needs one (internal) type to exist in another assembly.
namespace UnityEngine.Networking { internal static class NamespaceMarker { } }
namespace UnityEngine.Analytics { internal static class NamespaceMarker { } }

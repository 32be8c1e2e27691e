// Namespaces that src/ only imports (`using X;`) and from which it uses no type: the plug-ins and
// sibling-game namespaces listed in shared/notes/gaps.md 1(c). A namespace with no type in it is not
// written to the assembly's metadata, so a truly empty `namespace X { }` would not satisfy
// `using X;` in another assembly; each line therefore holds one internal marker class, which src/
// cannot see. Namespaces that a stub in this assembly or src/ itself fills are not listed here.
namespace BG { internal static class NamespaceMarker { } }
namespace Com.Ericmway.CircularProgressBar { internal static class NamespaceMarker { } }
namespace DarkTonic.MasterAudio { internal static class NamespaceMarker { } }
namespace DinoFarm { internal static class NamespaceMarker { } }
namespace DinosaursData { internal static class NamespaceMarker { } }
namespace DragonFarm { internal static class NamespaceMarker { } }
namespace Exploder.Utils { internal static class NamespaceMarker { } }
namespace HutongGames.PlayMaker.Actions { internal static class NamespaceMarker { } }
namespace I2.Loc { internal static class NamespaceMarker { } }
namespace InControl { internal static class NamespaceMarker { } }
namespace P31 { internal static class NamespaceMarker { } }
namespace P31.Model.DTO { internal static class NamespaceMarker { } }
namespace P31.RestKit { internal static class NamespaceMarker { } }
namespace P31RestKit { internal static class NamespaceMarker { } }
namespace Pathfinding { internal static class NamespaceMarker { } }
namespace Pathfinding.Examples { internal static class NamespaceMarker { } }
namespace Pathfinding.RVO { internal static class NamespaceMarker { } }
namespace Photon { internal static class NamespaceMarker { } }
namespace SDevPiS.PickOne { internal static class NamespaceMarker { } }
namespace Selrivio.Boards { internal static class NamespaceMarker { } }
namespace SimpleJSON { internal static class NamespaceMarker { } }
namespace StatsHunter { internal static class NamespaceMarker { } }
namespace Store { internal static class NamespaceMarker { } }
namespace Vexe.Runtime.Types { internal static class NamespaceMarker { } }
namespace VoxelBusters.NativePlugins { internal static class NamespaceMarker { } }
namespace WellFired { internal static class NamespaceMarker { } }
namespace ts_pooling.Pooling { internal static class NamespaceMarker { } }

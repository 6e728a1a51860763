// Stand-in for outside plugins' namespaces that game files only import (anti-cheat, GamesCore, Dradaro, JsonFx,
// EasyMotion2D.Interface): nothing in them is used, so each holds one empty placeholder type.
namespace CodeStage.AntiCheat.Time { public static class NamespacePlaceholder { } }
namespace CodeStage.AntiCheat.Storage { public static class NamespacePlaceholder { } }
namespace CodeStage.AntiCheat.ObscuredTypes { public static class NamespacePlaceholder { } }
namespace GamesCore { public static class NamespacePlaceholder { } }
namespace Dradaro { public static class NamespacePlaceholder { } }
namespace JsonFx.Json { public static class NamespacePlaceholder { } }
namespace EasyMotion2D.Interface { public static class NamespacePlaceholder { } }

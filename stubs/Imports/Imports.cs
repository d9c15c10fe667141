// Stand-in for the namespaces of plugins the game's files import and use nothing from (SDUtils,
// SleekRender, Respawn's GUI Animator, MasterAudio, GameAnalytics, SDPayment) and for the six type
// names of the Anti-Cheat Toolkit that SDDataManager.HeroStatsAndTime.cs aliases and never uses. Only what makes
// those using lines compile. Not the makers' code.

namespace SDUtils
{
	class Marker { }
}

namespace SleekRender
{
	class Marker { }
}

namespace Respawn.GUIAnimator
{
	class Marker { }
}

namespace DarkTonic.MasterAudio
{
	class Marker { }
}

namespace GameAnalyticsSDK
{
	class Marker { }
}

namespace SDPayment
{
	class Marker { }
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public class ObscuredString { }

	public class ObscuredInt { }

	public class ObscuredFloat { }

	public class ObscuredLong { }

	public class ObscuredBool { }

	public class ObscuredDebug { }
}

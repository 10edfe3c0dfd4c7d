// Engine namespaces that the game's using directives name but whose code is not part of this game.

namespace IxlaVel.Gaming.Engine.Recorder
{
}

namespace IxlaVel.Gaming.Engine.Platform.Common
{
}

namespace IxlaVel.Gaming.Engine.Calculator
{
}

namespace IxlaVel.Gaming.Engine.Utilities
{
}

namespace IxlaVel.Gaming.Engine.Monetize
{
}

namespace IxlaVel.Gaming.Engine.Monetize.AchievementLeaderboard
{
}

namespace IxlaVel.Gaming.Engine.Monetize.Mission
{
}

namespace IxlaVel.Gaming.Engine.Json
{
}

namespace IxlaVel.Gaming.Engine.Util
{
}

namespace IxlaVel.Gaming.Engine.Business
{
}

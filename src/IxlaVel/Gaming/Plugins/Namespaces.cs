// Plugin namespaces that the game's using directives name but whose code is not part of this game.

namespace IxlaVel.Gaming.Plugins.GoogleServices
{
}

namespace IxlaVel.Gaming.Plugins.MoreApps
{
}

namespace IxlaVel.Gaming.Plugins.Crittercism
{
}

namespace IxlaVel.Gaming.Plugins.VungleVideoAds
{
}

namespace IxlaVel.Gaming.Plugins.ChartBoostAdds
{
}

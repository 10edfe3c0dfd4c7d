// Namespaces that the game's using directives name but whose code is not part of this game.

namespace Json
{
}

namespace JsonServiceParser
{
}

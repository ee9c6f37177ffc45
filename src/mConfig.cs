// Headquarters.cs and EditorMode.cs import this namespace and use nothing in it; the declaration
// alone lets `using mConfig;` compile.
namespace mConfig
{
}

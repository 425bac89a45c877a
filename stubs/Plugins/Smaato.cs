// Stand-in for the Smaato ad SDK's namespace. AlertManager imports it and uses nothing from it,
// so an empty namespace is all that is needed.
namespace Smaato
{
	internal static class NamespaceHolder
	{
	}
}

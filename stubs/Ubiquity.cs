// Stand-in for the outside library Ubiquity: the scripts only name its namespace.
namespace Ubiquity
{
	internal static class Namespace { }
}

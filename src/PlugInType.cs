/*
 * Plug-in kinds with explicit values; no member has the value 2.
 */
namespace TorlaNor
{
	public enum PlugInType
	{
		Foreign,
		RalvaRaPro,
        AmbixRotator = 3,
		Unknown = -1
	}
}

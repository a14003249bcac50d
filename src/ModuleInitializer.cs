/*
 * Its static constructor calls z2jc63fLkugS1X8Q9N.TrhALsn43 once, when this type is first used.
 */
using System.Runtime.CompilerServices;

internal sealed class ModuleInitializer
{
	static ModuleInitializer()
		{ SG9KiyIbtdgGDf12qr.z2jc63fLkugS1X8Q9N.TrhALsn43(); }
}

/*
 * Both methods return false when EdPlus or its find-in-Object-Explorer option is disabled;
 * otherwise they pass a value to c and return its result.
 */
using SSMSToolsPackFeatures.EdPlus;

internal sealed partial class ObjectExplorerFinder
{
	internal bool FindInObjectExplorer()
	{
		if (!EdPlusSettings.Default().Enabled || !EdPlusSettings.Default().EnableFindInOE)
		{
			return false;
		}

		return c(FrameTitleWriter.k(brm));
	}

	internal bool FindSelectedInObjectExplorer()
	{
		if (!EdPlusSettings.Default().Enabled || !EdPlusSettings.Default().EnableFindInOE)
		{
			return false;
		}

		return c(d());
	}
}
